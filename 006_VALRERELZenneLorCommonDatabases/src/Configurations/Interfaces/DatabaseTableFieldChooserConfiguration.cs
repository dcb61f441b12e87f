/*
 * Adds an id field name and two further field names to the table choice, with defaults and a text
 * description that extend the parent's.
 */
using System;
using System.Xml.Serialization;

using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Configurations.Interfaces;
using VALREREL.ZenneLor.Common.Utils.Files;

namespace VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces
{
    [Serializable]
    public class DatabaseTableFieldChooserConfiguration : DatabaseTableChooserConfiguration, IDatabaseTableFieldChooserConfiguration
    {

        public string FieldId { get; set; }
        public string FieldX { get; set; }
        public string FieldY { get; set; }

        public DatabaseTableFieldChooserConfiguration()
        {
        }

        /// <summary>
        /// Overrides the table class's SetToDefault, so the chain runs the database reset, then
        /// Table, then the three field names, each set to an empty string.
        /// </summary>
        public override void SetToDefault()
        {
            base.SetToDefault();
            FieldId = "";
			FieldX = "";
			FieldY = "";
        }

		public override string ToString()
		{
            string description = base.ToString();

            description += ", FieldId: " + FieldId;
            description += ", FieldX: " + FieldX;
            description += ", FieldY: " + FieldY;
            return description;
		}
		
		

    }
}
