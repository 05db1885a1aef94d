/*
 * Message kinds; Unknown is -1, so default(MsgType) is Success, not Unknown.
 */
namespace TORRAREL.Domain.Notification
{
    public enum MsgType
    {
        Unknown = -1,
        Success,
        Information,
        Warning,
        Error,
        Custom
    }
}
