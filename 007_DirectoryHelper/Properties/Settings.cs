using System.Configuration;

namespace DirectoryHelper.Properties {
    
    internal sealed partial class Settings {
        
        /// <summary>
        /// Mono's settings provider writes a setting that still holds its default value as an empty
        /// value; setting each one to its own value first keeps the defaults in the saved file.
        /// </summary>
        public override void Save() {
            foreach (SettingsProperty property in Properties) {
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }
    }
}
