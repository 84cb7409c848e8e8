/*
 * Drives the sites module from start to finish. It creates two sites, reloads the first by its id,
 * looks up the second's id by name, and lists sites by state and city. It then renames the first
 * site and checks the change by loading it again. Finally it deletes both sites.
 */
namespace Lannovia.Gartetec.Site.Example {

    using System;
    using System.Data;

    using Lannovia.Gartetec.Site.Business;

    /// <summary>
    /// What a caller of the sites module writes: creates, finds, lists, updates and deletes sites.
    /// </summary>
    public static class Program {

        /// <summary>
        /// Prints each row as "id: name, city" under the title, reading columns by name, so the
        /// table must carry site_id, site_name and site_city.
        /// </summary>
        static void Print(string title, DataTable table) {

            Console.WriteLine(title);
            foreach (DataRow row in table.Rows) {
                Console.WriteLine("  " + row["site_id"] + ": " + row["site_name"] + ", " + row["site_city"]);
            }
        }

        public static void Main() {

            int firstId = new Site { SiteOwner = "Ann", DateCreate = DateTime.Now, SiteType = "shop", SiteName = "North Shop",
                Description = "", SiteAddress = "1 Main Street", SiteState = "Example State", SiteCity = "Example City" }.create();
            int secondId = new Site { SiteOwner = "Bob", DateCreate = DateTime.Now, SiteType = "shop", SiteName = "South Shop",
                Description = "", SiteAddress = "9 High Street", SiteState = "Example State", SiteCity = "Other City" }.create();
            Console.WriteLine("created sites " + firstId + " and " + secondId);

            Site first = new Site(firstId);
            Console.WriteLine("loaded: " + first.SiteName + ", " + first.SiteAddress + ", " + first.DateCreate);
            // Only SiteName is set on this throwaway Site before the name lookup.
            Console.WriteLine("id of South Shop: " + new Site { SiteName = "South Shop" }.RetrieveIdFromName());
            // Both lists are queried through first, using the state and city it holds.
            Print("sites of Example State:", first.RetrieveBySiteState());
            Print("sites of Example City:", first.RetrieveBySiteCity());

            first.SiteName = "North Market";
            // The name shown after the update comes from a fresh Site loaded by id, not from
            // first's in-memory value.
            Console.WriteLine("updated: " + first.Update() + ", read back: " + new Site(firstId).SiteName);
            // The second site is deleted through a new instance built from its id, not through the
            // object that created it.
            Console.WriteLine("deleted: " + first.Delete() + ", " + new Site(secondId).Delete());
        }
    }
}
