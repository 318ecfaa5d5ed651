// Example of use: logs in to the configuration server and shows its file pie chart.
// Usage: DatabaseFileChartExample <server> <user> <password>
using System;
using DatabaseFileChartClassLibary;
using SWConfigDataClientLib;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        LibManager libManager = new LibManager();
        libManager.WSBaseUrl = args[0];
        libManager.AuthenticationMode = SProxyObject.AuthenticationMode.BasicAuth;
        libManager.Username = "ippbx:" + args[1];
        libManager.Password = args[2];
        DatabaseFileChart.Show(libManager);
    }
}
