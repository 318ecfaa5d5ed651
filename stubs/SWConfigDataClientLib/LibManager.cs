// Stand-in for the PBX configuration server's client library (SWConfigDataClientLib): the connection
// (LibManager: server name, login, factories of the facades and enums) and the query helpers (Data).
using System;
using System.Collections.Generic;
using System.Linq;
using SWConfigDataClientLib.Proxies.Admin;
using SWConfigDataClientLib.Proxies.FaxClient;
using SWConfigDataClientLib.Proxies.Files;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.Groups;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.PhoneClient;
using SWConfigDataClientLib.Proxies.PublicNumbers;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataClientLib.Util;
using SWConfigDataSharedLib.Exceptions;

namespace SWConfigDataClientLib
{
    public class SProxyObject
    {
        public enum BaseProtocol { HTTP, HTTPS }
        public enum AuthenticationMode { BasicAuth, MixedMode, KerberosSSPI }
    }

    /// <summary>
    /// The connection to one configuration server. The server name is only kept; every call of a facade
    /// or enum needs an accepted login (user name "ippbx:" + a user of the server, and that user's password).
    /// </summary>
    public class LibManager
    {
        public string WSBaseUrl { get; set; }
        public SProxyObject.BaseProtocol BaseProtocol { get; set; }
        public SProxyObject.AuthenticationMode AuthenticationMode { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>Returns the id of the logged-in user, throws SSecurityException for a refused login.</summary>
        internal int CheckLogin(StoreData d)
        {
            if (AuthenticationMode != SProxyObject.AuthenticationMode.BasicAuth)
                throw new SSecurityException("Windows authentication is not available on this server. Log in with user name and password.");
            string name = Username ?? "";
            if (name.StartsWith("ippbx:"))
                name = name.Substring("ippbx:".Length);
            UserEntry user = d.Users.FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
            if (user == null || string.IsNullOrEmpty(user.IpPbxPasswordDecrypted) || user.IpPbxPasswordDecrypted != Password)
                throw new SSecurityException("Login failed: unknown user name or wrong password.");
            return user.UserID;
        }

        public UserEnum GetUserEnum() { return new UserEnum(this); }
        public PhoneClientFacade GetPhoneClientFacade() { return new PhoneClientFacade(this); }
        public InternalNumberEnum GetInternalNumberEnum() { return new InternalNumberEnum(this); }
        public PublicNumberEnum GetPublicNumberEnum() { return new PublicNumberEnum(); }
        public LocationEnum GetLocationEnum() { return new LocationEnum(this); }
        public GroupEnum GetGroupEnum() { return new GroupEnum(this); }
        public AdminFacade GetAdminFacade() { return new AdminFacade(this); }
        public FaxClientFacade GetFaxClientFacade() { return new FaxClientFacade(this); }
        public FilesFacade GetFilesFacade() { return new FilesFacade(this); }

        public GlobalConfigItems GetGlobalConfigItems()
        {
            return Store.Read(this, d => Store.Copy(d.GlobalConfigItems));
        }

        public GlobalConfigEntry GetGlobalConfigEntry()
        {
            return Store.Read(this, d => Store.Copy(d.GlobalConfig));
        }
    }
}

namespace SWConfigDataClientLib.Data
{
    /// <summary>One sort column of a query.</summary>
    public class OrderBy
    {
        public OrderBy(string columnName) { ColumnName = columnName; }
        public string ColumnName { get; private set; }
    }

    public class OrderByList : List<OrderBy>
    {
        /// <summary>Sorts by the named properties, in list order.</summary>
        internal IEnumerable<T> Apply<T>(IEnumerable<T> items)
        {
            IOrderedEnumerable<T> ordered = null;
            foreach (OrderBy column in this)
            {
                var property = typeof(T).GetProperty(column.ColumnName);
                if (property == null)
                    throw new SArgumentException("Unknown column: " + column.ColumnName);
                Func<T, object> key = item => property.GetValue(item, null);
                ordered = ordered == null ? items.OrderBy(key, Comparer<object>.Default) : ordered.ThenBy(key, Comparer<object>.Default);
            }
            return ordered ?? items;
        }
    }
}
