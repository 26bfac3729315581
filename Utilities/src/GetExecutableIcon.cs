/*
 * Loads the first icon embedded in the running executable as a managed Icon. It falls back to a
 * 32x32 copy of the system exclamation icon when nothing is extracted or when extraction throws.
 * The chosen native handle is cloned into an Icon before the finally block destroys every handle
 * that ExtractIconEx filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Utilities
{
    public class GetExecutableIcon
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern uint ExtractIconEx(string fileName, int iconIndex, IntPtr[] iconLarge, IntPtr[] iconSmall, uint nSizeIcons);    

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon); 

        public static Icon get_executable_icon()  
        {
            uint num_icons = 0;
            Icon icon = null;
            IntPtr[] large_icons = new IntPtr[1] { IntPtr.Zero };
            IntPtr[] small_icons = new IntPtr[1] { IntPtr.Zero };
            icon = new Icon(SystemIcons.Exclamation, 32, 32);
            try
            {
                // Asks for a single icon at index 0. A return of 0 means nothing was extracted, so
                // the exclamation default is returned.
                num_icons = ExtractIconEx(Application.ExecutablePath, 0, large_icons, small_icons, 1); 
                if(num_icons != 0)
                {
                    // The large handle is preferred, and the small one is used only when the large
                    // slot is still zero.
                    if(large_icons[0] != IntPtr.Zero)
                        icon = (Icon)(Icon.FromHandle(large_icons[0]).Clone());
                    else if(small_icons[0] != IntPtr.Zero)
                        icon = (Icon)(Icon.FromHandle(small_icons[0]).Clone());
                    else
                        return icon;
                }
                else
                    return icon;
            }
            catch(Exception) {icon = new Icon(SystemIcons.Exclamation, 32, 32);}
            finally
            {
                // Runs on every path, including the early returns and the catch, so any filled
                // handle is released.
                foreach(IntPtr icon_ptr in large_icons)
                    if(icon_ptr != IntPtr.Zero)
                        DestroyIcon(icon_ptr);                
                foreach(IntPtr icon_ptr in small_icons)
                    if(icon_ptr != IntPtr.Zero)
                        DestroyIcon(icon_ptr);
            }
            return icon;
        }
    }
}
