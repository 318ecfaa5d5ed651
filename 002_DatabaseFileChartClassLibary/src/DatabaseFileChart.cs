using SWConfigDataClientLib;

namespace DatabaseFileChartClassLibary
{
    static public class DatabaseFileChart
    {
        public static void Show(LibManager libManager){
            // ShowDialog blocks the caller until the window closes; a closed modal form is only
            // hidden, so it is disposed here.
            using (FormMain form = new FormMain(libManager)) {
                form.ShowDialog();
            }
        }
    }
}
