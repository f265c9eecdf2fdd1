using System.ComponentModel;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects
{
	/************************************************************************/
	/*
	   @Name: LocalDescriptionAttribute
	   @Input: string id
	   @Description: This class overrides the native DescriptionAttribute
					 so that the description states are localizable.

	   @Usage: Usage: Attach a custom attribute to the enum you want to use in an extension method (remember to cast it).
	 */
	/************************************************************************/

    public class LocalDescriptionAttribute : DescriptionAttribute
    {
        string _description;

        public LocalDescriptionAttribute(string attribute) 
		{
            // The text is looked up once, when the attribute instance is created, using the UI
            // culture current at that moment.
            _description = LocalizedStrings.GetLocalizedString(attribute);
        }

        /// <summary>
        /// Overridden so callers reading DescriptionAttribute.Description get the localized text,
        /// not the resource key.
        /// </summary>
        public override string Description
        {
            get { return _description; }
        }
    }
}
