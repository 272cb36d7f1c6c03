namespace SoftwareManagerDeploymentService.Utils
{
    /// <summary>
    /// The different constants used in software manager deployment service
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// The service name
        /// </summary>
        public static readonly string SOFTWARE_MANAGER_DEPLOYMENT_SERVICE = @"SoftwareManagerDeploymentService";
        /// <summary>
        /// The stop service timeout, in milliseconds
        /// </summary>
        public static readonly int STOP_SERVICE_TIMEOUT = 5 * 60 * 1000;
        /// <summary>
        /// The service error
        /// </summary>
        public static readonly int SERVICE_ERROR = 50000;
    }
}
