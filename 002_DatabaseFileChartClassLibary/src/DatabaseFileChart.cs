using SWConfigDataClientLib;

namespace DatabaseFileChartClassLibary
{
    static public class DatabaseFileChart
    {
        public static void Show(LibManager libManager){
            FormMain form = new FormMain(libManager);
            // ShowDialog blocks the caller until the window closes.
            form.ShowDialog();
        }
    }
}
