using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
  public partial class EntitySyncWorker
  {
    //Hold the data required for queueing and evaluating the state of a user
    private class QueuedChange
    {
      public QueuedChange(User user, bool isDelete,long rowVersion)
      {
        UserEntity = user;
        IsDelete = isDelete;
        RowVersion = rowVersion;
      }

      public User UserEntity { get; set; }
      public bool IsDelete { get; set; }
      public long RowVersion { get; set; }
    }
  }
}
