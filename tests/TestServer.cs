using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataClientLib.Util;

// The stand-in server of a test: a store file of its own, and the seed administrator's login.
static class TestServer
{
    // Points the stand-in at a new store file: the seed, as change leaves it (no change: the seed on first use).
    public static string NewStore(Action<StoreData> change = null)
    {
        string store = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid() + ".xml");
        Environment.SetEnvironmentVariable("SWCONFIG_STORE", store);
        if (change != null)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(StoreData));
            StoreData data;
            using (Stream seed = typeof(StoreData).Assembly.GetManifestResourceStream("seed-store.xml"))
                data = (StoreData)serializer.Deserialize(seed);
            change(data);
            using (Stream file = File.Create(store))
                serializer.Serialize(file, data);
        }
        return store;
    }

    // The login as UserImportManager.CreateLibManager makes it after its dialog.
    public static LibManager Login()
    {
        return new LibManager { BaseProtocol = SProxyObject.BaseProtocol.HTTPS, WSBaseUrl = "localhost",
            AuthenticationMode = SProxyObject.AuthenticationMode.BasicAuth, Username = "ippbx:administrator", Password = "admin" };
    }

    // The user of that name as the server holds it, or null.
    public static UserEntry User(string name)
    {
        UserEnum users = Login().GetUserEnum();
        users.ExecuteNameFilter(name, new OrderByList());
        return users.PrimaryCollection.SingleOrDefault();
    }
}
