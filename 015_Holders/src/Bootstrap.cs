/*
 * Starts the program by handing a new ControllerService and the command-line arguments to the
 * shared service runner.
 */
using IR.ServiceCommon;

namespace Holders
{
    static class Bootstrap
    {
        //--------------------------------------------------------------------
        /// <summary>The main entry point for the 
        /// application.</summary>
        //------
        private static void Main(string[] args)
        {
            // The arguments are passed through unchanged, so how they are read is left to
            // RunAsService.
            IRServiceBase.RunAsService(new ControllerService(), args);
        }
    }
}
