/*
 * Exercises each Site operation against a real table, one fact per job. NewSite gives every site a
 * fresh GUID name so name lookups match exactly one row. The list tests also give their own site a
 * GUID state or city, so rows left by other tests stay out of the results. Values and Names
 * flatten a Site or a result table into arrays, which Assert.Equal compares element by element.
 */
namespace Lannovia.Gartetec.Site.Tests {

    using System;
    using System.Data;
    using System.Linq;

    using Lannovia.Gartetec.Site.Business;
    using Xunit;

    /// <summary>
    /// Runs each job of Site against the database that ModuleSettings.json names.
    /// </summary>
    public class SiteTests {

        /// <summary>
        /// The default state and city are shared by many rows. Only the GUID name keeps each site
        /// distinct.
        /// </summary>
        static Site NewSite(string state = "State", string city = "City") {

            return new Site { SiteOwner = "owner", DateCreate = new DateTime(2026, 12, 13, 10, 30, 0), ViewCount = 7, SiteType = "shop",
                SiteName = Guid.NewGuid().ToString(), Description = "a site", SiteAddress = "1 Main Street", SiteLevel = 2, SiteMark = 3,
                SiteStatus = 1, SiteState = state, SiteCity = city };
        }

        /// <summary>
        /// Mirrors the column order and covers every stored field except the id.
        /// </summary>
        static object[] Values(Site site) {

            return new object[] { site.SiteOwner, site.DateCreate, site.ViewCount, site.SiteType, site.SiteName, site.Description,
                site.SiteAddress, site.SiteLevel, site.SiteMark, site.SiteStatus, site.SiteState, site.SiteCity };
        }

        /// <summary>
        /// The string cast throws on a DBNull name, so this is used only on rows that have names.
        /// </summary>
        static string[] Names(DataTable table) {

            return table.Rows.Cast<DataRow>().Select(row => (string)row["site_name"]).ToArray();
        }

        [Fact]
        public void CreateStoresTheSiteUnderTheNewId() {

            Site site = new Site();
            // No property is set on this site before it is stored.
            int siteId = site.create();
            DataRow row = site.RetrieveBySiteId();

            Assert.True(siteId > 0);
            // Assert.Equal compares boxed objects here, so the row's site_id must come back as an
            // int.
            Assert.Equal(siteId, row["site_id"]);
            // The unset name reads back as DBNull.Value, matching how Run sends null parameters.
            Assert.Equal(DBNull.Value, row["site_name"]);
        }

        [Fact]
        public void LoadFromIdFillsTheProperties() {

            Site site = NewSite();

            // Performs a round trip: the loaded site must carry all twelve values it was created
            // with.
            Assert.Equal(Values(site), Values(new Site(site.create())));
        }

        [Fact]
        public void RetrieveIdFromNameFindsTheSite() {

            Site site = NewSite();

            // Arguments evaluate left to right, so create runs before the lookup.
            Assert.Equal(site.create(), new Site { SiteName = site.SiteName }.RetrieveIdFromName());
        }

        [Fact]
        public void RetrieveBySiteIdReturnsTheRow() {

            Site site = NewSite();
            int siteId = site.create();
            // Reads through a freshly loaded Site rather than the one that created the row.
            DataRow row = new Site(siteId).RetrieveBySiteId();

            Assert.Equal(siteId, row["site_id"]);
            Assert.Equal(site.SiteName, row["site_name"]);
        }

        [Fact]
        public void RetrieveBySiteStateListsTheSitesOfThatState() {

            Site site = NewSite(Guid.NewGuid().ToString());
            site.create();
            NewSite().create();

            // The second site keeps the default "State", so only the GUID-state site should be
            // listed.
            Assert.Equal(new[] { site.SiteName }, Names(site.RetrieveBySiteState()));
        }

        [Fact]
        public void RetrieveBySiteCityListsTheSitesOfThatCity() {

            Site site = NewSite("State", Guid.NewGuid().ToString());
            site.create();
            NewSite().create();

            // The other site's default "City" keeps it out of this list.
            Assert.Equal(new[] { site.SiteName }, Names(site.RetrieveBySiteCity()));
        }

        [Fact]
        public void UpdateWritesTheChanges() {

            int siteId = NewSite().create();
            Site site = new Site(siteId);
            site.SiteName = Guid.NewGuid().ToString();
            site.ViewCount = 8;

            Assert.True(site.Update());
            // All twelve values are compared, so the update must also preserve the fields it did
            // not change.
            Assert.Equal(Values(site), Values(new Site(siteId)));
        }

        [Fact]
        public void DeleteRemovesTheRow() {

            Site site = NewSite();
            site.create();

            Assert.True(site.Delete());
            // After deletion the lookup finds no row, and Retrieve turns that into null.
            Assert.Null(site.RetrieveBySiteId());
        }

        [Fact]
        public void MissingSitesFail() {

            // Loading id 0 is expected to throw rather than return an empty site.
            Assert.ThrowsAny<Exception>(() => new Site(0));
            // An unknown name yields 0, matching GetSiteIdByName's mapping of a null scalar.
            Assert.Equal(0, new Site { SiteName = Guid.NewGuid().ToString() }.RetrieveIdFromName());
            // A fresh Site affects no row, so Update and Delete are expected to report false.
            Assert.False(new Site().Update());
            Assert.False(new Site().Delete());
        }
    }
}
