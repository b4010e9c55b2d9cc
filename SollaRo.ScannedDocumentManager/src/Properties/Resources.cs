// The program's icon resources: the .ico files beside this file, embedded in the assembly.
namespace SollaRo.ScannedDocumentManager.Properties {
    
    internal class Resources {
        
        internal static System.Drawing.Icon ScannerIconDark => GetIcon("ScannerIconDark.ico");
        
        internal static System.Drawing.Icon ScannerIconCCH => GetIcon("ScannerIconCCH.ico");
        
        internal static System.Drawing.Icon ScannerIconMELRILIX => GetIcon("ScannerIconMELRILIX.ico");
        
        private static System.Drawing.Icon GetIcon(string name) {
            return new System.Drawing.Icon(typeof(Resources).Assembly.GetManifestResourceStream("SollaRo.ScannedDocumentManager.Properties." + name));
        }
    }
}
