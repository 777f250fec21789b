namespace TelteTia.Properties {
    
    internal sealed partial class Settings {
        
        /// <summary>
        /// The add-in saves from its workers as well as from the window's thread. .NET's Save locks a
        /// synchronized instance such as Default; Mono's does not, and two saves at once can hang there.
        /// </summary>
        public override void Save() {
            lock (this) {
                base.Save();
            }
        }
    }
}
