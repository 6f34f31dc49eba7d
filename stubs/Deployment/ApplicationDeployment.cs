// Stand-in for System.Deployment.Application (ClickOnce), which Mono does not have. The program
// is never network-deployed here: IsNetworkDeployed is false and CurrentDeployment throws
// InvalidDeploymentException, as on a plain install.
using System;

namespace System.Deployment.Application
{
    public sealed class ApplicationDeployment
    {
        private ApplicationDeployment() { }

        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("Application is not installed."); }
        }

        public UpdateCheckInfo CheckForDetailedUpdate()
        {
            throw new InvalidDeploymentException("Application is not installed.");
        }

        public bool Update()
        {
            throw new InvalidDeploymentException("Application is not installed.");
        }
    }

    public class DeploymentException : SystemException
    {
        public DeploymentException(string message) : base(message) { }
    }

    public class InvalidDeploymentException : DeploymentException
    {
        public InvalidDeploymentException(string message) : base(message) { }
    }

    public class UpdateCheckInfo
    {
        internal UpdateCheckInfo() { }

        public bool UpdateAvailable { get; internal set; }
        public Version AvailableVersion { get; internal set; }
    }
}
