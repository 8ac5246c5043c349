/*
 * An internal Settings class whose constructor and two settings event handlers have empty bodies;
 * the filter reads Properties.Settings instead.
 */
namespace Friendeye {
    internal sealed class Settings {
        
        public Settings() {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
    }
}
