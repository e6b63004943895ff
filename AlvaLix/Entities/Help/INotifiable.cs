/*
 * A contract for items that supply a notification title, plus two callbacks about notification
 * changes.
 */
namespace AlvaLix.Entities.Help
{
     public interface INotifiable
     {
         string GetNotifyTitle();
     }

     /// <summary>
     /// The changed queue is passed as INotifiable, so handlers can read only its title.
     /// </summary>
     public delegate void UnreadMessageQueuesChanged(INotifiable queue);

     /// <summary>
     /// Passes the sender with the new total count.
     /// </summary>
     public delegate void TotalNotifyCountChanged(object sender, int count);
}
