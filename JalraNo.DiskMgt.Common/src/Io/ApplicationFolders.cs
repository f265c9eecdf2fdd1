namespace JalraNo.DiskMgt.Common.Io
{
    #region Using Directives

    using System;
    using Microsoft.HomeServer.SDK.Interop.v1;

    #endregion
	
    /// <summary>
    /// Static Class to wrap the ApplicationData AppFolder Specification.
    /// </summary>
    public static class ApplicationFolders
    {
        #region Functions

        /// <summary>
        /// Gets the App Folder for the Application GUID, if it already exists.
        /// </summary>
        /// <param name="whsInfo">
        /// The WhsInfo.
        /// </param>
        /// <returns>
        /// The IApplicationFolder.
        /// </returns>
        private static IApplicationFolder GetApplicationFolder(WHSInfoClass whsInfo)
        {
            return whsInfo.GetApplicationFolder(new Guid(Constants.ApplicationGuid));
        }

        /// <summary>
        /// Creates the App Folder.
        /// </summary>
        /// <param name="whsInfo">
        /// The WhsInfo.
        /// </param>
        /// <returns>
        /// The IApplicationFolder.
        /// </returns>
        private static IApplicationFolder CreateApplicationFolder(WHSInfoClass whsInfo)
        {
            return whsInfo.CreateApplicationFolder(new Guid(Constants.ApplicationGuid), Constants.AppFolderFriendlyName);
        }

        /// <summary>
        /// Gets or creates the App Folder.
        /// </summary>
        /// <param name="whsInfo">
        /// The WhsInfo.
        /// </param>
        /// <returns>
        /// The IApplicationFolder. 
        /// </returns>
        public static IApplicationFolder AppFolder(WHSInfoClass whsInfo)
        {
            // Any exception from the lookup is taken to mean the folder does not exist yet, and it
            // is created. If creation also fails, that exception reaches the caller.
            try
            {
                return GetApplicationFolder(whsInfo);
            }
            catch (Exception)
            {
                return CreateApplicationFolder(whsInfo);
            }
        }

        #endregion
    }
}
