/*
 * Event data telling listeners whether a NotifyType was added to or removed from the notification
 * list; the private constructor and private setters mean instances come only from the two factory
 * methods.
 */
using System;

namespace TORRAREL.Domain.Notification
{
    public class NotifyListModifiedArgs : EventArgs
    {
        public NotifyListModifiedAct Action { get; private set; }
        public NotifyType Notification { get; private set; }

        public static NotifyListModifiedArgs CreateForAdding(NotifyType addedItem) => 
            new NotifyListModifiedArgs
            {
                Action = NotifyListModifiedAct.Add,
                Notification = addedItem
            };

        public static NotifyListModifiedArgs CreateForRemoval(NotifyType removedItem) =>
            new NotifyListModifiedArgs
            {
                Action = NotifyListModifiedAct.Remove,
                Notification = removedItem
            };

        private NotifyListModifiedArgs() { }
    }
}
