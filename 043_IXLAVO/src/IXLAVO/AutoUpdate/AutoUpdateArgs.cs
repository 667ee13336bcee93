/*
 * Carries the settings a launcher passes to the auto-update process: where the installed
 * application lives, which process to stop and restart with which arguments, the target version,
 * and the update server's endpoint.
 */
using System;

namespace IXLAVO.AutoUpdate
{
  /// <summary>
  /// args used by stuff launching autoupdate
  /// </summary>
  public class AutoUpdateArgs
  {
    /// <summary>
    /// Every property starts null or zero; nothing here validates them or fills in defaults.
    /// </summary>
    public AutoUpdateArgs()
    {
    }

    /// <summary>
    /// Full base directory of the installed application/deployment to be updated
    /// </summary>
    public string AppBaseDir { get; set; }

    /// <summary>
    /// Name for the running process to be stopped
    /// </summary>
    public string ProcessName { get; set; }

    /// <summary>
    /// Version of the product you wish autoupdate would put you at
    /// </summary>
    public string DesiredVersion { get; set; }

    /// <summary>
    /// The autoupdate server
    /// </summary>
    public string ServerAddress { get; set; }

    /// <summary>
    /// The autoupdate server's port
    /// </summary>
	public int ServerPort { get; set; }

    /// <summary>
    /// The original args passed to the process you wish to stop, if finished, starts process with these args
    /// </summary>
    public string OriginalArgs { get; set; }
  }
}
