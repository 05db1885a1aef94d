/*
 * Keeps a static, duplicate-free list of active notification types and raises
 * NotificationListChanged when an entry is added or removed. Init must run first: it hooks the
 * collection's change event, and without that hook adds and removes are stored but never reported.
 * Add can also raise an add event without storing the item. All state is static, so every caller
 * shares one list and one event.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using TORRAREL.Shared.Logging;

namespace TORRAREL.Domain.Notification
{
    public class Notifier
    {
        public static event EventHandler<NotifyListModifiedArgs> NotificationListChanged;

        private static readonly ObservableCollection<NotifyType> notifications = new ObservableCollection<NotifyType>();

        /// <summary>
        /// The collection hook is attached before the null check, so changes are still routed to
        /// handlers attached elsewhere; each extra Init call adds another hook, and every change is
        /// then reported once per call.
        /// </summary>
        public static void Init(EventHandler<NotifyListModifiedArgs> NotificationListChangedEventHandler)
        {
            notifications.CollectionChanged += Notifications_CollectionChanged;

            if (NotificationListChangedEventHandler == null)
            {
                Logger.Warn("NotificationListChangedEventHandler cannot be null");
                return;                
            }

            NotificationListChanged += NotificationListChangedEventHandler;

            Logger.Info("Notifier has been initialized.");
        }

        public static ReadOnlyCollection<NotifyType> Notifications
        {
            // Returns a copy, so later adds and removes do not change what a caller holds.
            get { return new ReadOnlyCollection<NotifyType>(notifications.ToList()); }
        }

        public static void Add(NotifyType notification, bool addToList = true)
        {
            // With addToList false, an Add event fires but nothing is stored, so no Remove event
            // can follow. With true, a type already present is ignored and no event fires.
            if (!addToList)
                OnNotificationListChanged(notifications, NotifyListModifiedArgs.CreateForAdding(notification));
            else if (!notifications.Any(n => n == notification))
                notifications.Add(notification);
        }

        public static void Remove(NotifyType notification)
        {
            // Removing a type that is not present changes nothing and raises no event.
            notifications.Remove(notification);
        }

        private static void Notifications_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    // Only NewItems[0] is read; Add inserts one item per call, so that is the
                    // whole change.
                    var addedNotificationType = (NotifyType)Enum.Parse(typeof(NotifyType), e.NewItems[0].ToString());
                    OnNotificationListChanged(sender, NotifyListModifiedArgs.CreateForAdding(addedNotificationType));
                    break;

                case NotifyCollectionChangedAction.Remove:

                    var removedNotificationType = (NotifyType)Enum.Parse(typeof(NotifyType), e.OldItems[0].ToString());
                    OnNotificationListChanged(sender, NotifyListModifiedArgs.CreateForRemoval(removedNotificationType));
                    break;
                    
                // Replace, Move and Reset only log; listeners get no event for them.
                case NotifyCollectionChangedAction.Replace:
                   
                    Logger.Warn("Even though we don't replace any notification items, Replace action was called. NotificationCount: {0}", notifications.Count);
                    break;

                case NotifyCollectionChangedAction.Move:

                    Logger.Warn("Even though we don't move any notification items, Move action was called. NotificationCount: {0}", notifications.Count);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    
                    Logger.Warn("Even though we don't reset any notification items, Reset action was called. NotificationCount: {0}", notifications.Count);
                    break;
            }
        }

        private static void OnNotificationListChanged(object sender, NotifyListModifiedArgs e)
        {
            NotificationListChanged?.Invoke(sender, e);
        }
    }
}
