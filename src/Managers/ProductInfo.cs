using Helpers.Managers;

namespace AssistantsProductInstalation
{
    public class ProductInfo
    {
        /// <summary>
        /// The address of the text holding the newest released version.
        /// </summary>
        public string ProductReleaseVersion
        {
            get { return Settings.Read<string>("releaseVersionUrl"); }
        }
    }
}
