/*
 * Notify list change: Add is 0 and Remove is 1, set explicitly.
 */
namespace TORRAREL.Domain.Notification
{
    public enum NotifyListModifiedAct
    {
        Add = 0,
        Remove = 1,
    }
}
