/*
 * Site keeps one site's fields in memory and moves them to and from storage through SiteSpot,
 * which each method builds anew from the module's connection string. Callers set fields through
 * the properties, or LoadFromId fills them from the row that Retrieve returns for siteId. create
 * stores the fields and adopts the returned id. Update, Delete, RetrieveBySiteId and LoadFromId
 * then act on that siteId. The other lookups use the current name, state or city as their key.
 */
namespace Lannovia.Gartetec.Site.Business {

    using System;
    using System.Data;

    using Lannovia.Gartetec.Core.Business;
    using Lannovia.Gartetec.Site.Configuration;
    using Lannovia.Gartetec.Site.Data;

    /// <summary>
    /// Business layer class for the sites module.
    /// </summary>
    public sealed class Site : BizObject {

        /// <summary>
        /// Read once per instance at construction; every data call takes its connection string from
        /// here.
        /// </summary>
        ModuleSettings moduleSettings;
        /// <summary>
        /// Stays zero after the parameterless constructor until create assigns it, so id-based
        /// calls made before that use zero.
        /// </summary>
        int siteId;
        string siteOwner;
        DateTime dateCreate;
        int viewCount;
        string siteType;
        string siteName;
        string description;
        string siteAddress;
        int siteLevel;
        int siteMark;
        int siteStatus;
        string siteState;
        string siteCity;

        public Site() {

            moduleSettings = ModuleConfig.GetSettings();
        }

        /// <summary>
        /// Loading runs inside the constructor, so any exception from LoadFromId comes out of
        /// construction itself.
        /// </summary>
        public Site(int existingSiteId) {

            moduleSettings = ModuleConfig.GetSettings();
            siteId = existingSiteId;
            LoadFromId();
        }

        /// <summary>
        /// Loads this business instance from the current site id.
        /// </summary>
        public void LoadFromId() {

            SiteSpot siteSpot;

            siteSpot = new SiteSpot(moduleSettings.GartetecConnectionString);
            DataRow row = siteSpot.Retrieve(siteId);

            // Each column is cast directly, so a DBNull or a differently typed value in any of
            // these twelve columns throws InvalidCastException; siteId is not read back from the
            // row.
            siteOwner = (string)row["site_owner"];
            dateCreate = (DateTime)row["date_create"];
            viewCount = (int)row["view_count"];
            siteType = (string)row["site_type"];
            siteName = (string)row["site_name"];
            description = (string)row["description"];
            siteAddress = (string)row["site_address"];
            siteLevel = (int)row["site_level"];
            siteMark = (int)row["site_mark"];
            siteStatus = (int)row["site_status"];
            siteState = (string)row["site_state"];
            siteCity = (string)row["site_city"];
        }

        /// <summary>
        /// Sends the current field values and replaces siteId with the id SiteSpot.Create returns,
        /// so a later Update or Delete targets the new record.
        /// </summary>
        public int create()
        {
            SiteSpot siteSpot;

            siteSpot = new SiteSpot(moduleSettings.GartetecConnectionString);

            siteId = siteSpot.Create(siteOwner, dateCreate, viewCount, siteType, siteName, description, SiteAddress, SiteLevel, SiteMark, siteStatus, siteState, siteCity);
            return siteId;
        }

        public int RetrieveIdFromName()
        {
            SiteSpot siteSpot;

            siteSpot = new SiteSpot(moduleSettings.GartetecConnectionString);

            // The looked-up id is only returned; the instance keeps its current id.
            return siteSpot.GetSiteIdByName(siteName);
        }

        /// <summary>
        /// Returns the raw row without copying it into the fields, unlike LoadFromId.
        /// </summary>
        public DataRow RetrieveBySiteId()
        {
            SiteSpot siteSpot;

            siteSpot = new SiteSpot(moduleSettings.GartetecConnectionString);

            return siteSpot.Retrieve(siteId);
        }

        /// <summary>
        /// Filters on the in-memory siteState, so SiteState must be set or loaded first;
        /// RetrieveBySiteCity works the same way with siteCity.
        /// </summary>
        public DataTable RetrieveBySiteState()
        {
            SiteSpot siteSpot;

            siteSpot = new SiteSpot(moduleSettings.GartetecConnectionString);

            return siteSpot.RetrieveByState(siteState);
        }

        public DataTable RetrieveBySiteCity()
        {
            SiteSpot siteSpot;

            siteSpot = new SiteSpot(moduleSettings.GartetecConnectionString);

            return siteSpot.RetrieveByCity(siteCity);
        }
        /// <summary>
        /// Only the stored record is targeted; the in-memory fields and siteId stay as they were.
        /// </summary>
        public bool Delete()
        {
            SiteSpot siteSpot;

            siteSpot = new SiteSpot(moduleSettings.GartetecConnectionString);

            return siteSpot.Delete(siteId);
        }

        /// <summary>
        /// Writes every field back to the record with the current siteId; siteId itself is never
        /// changed here.
        /// </summary>
        public bool Update() {
            
            SiteSpot siteSpot;

            siteSpot = new SiteSpot(moduleSettings.GartetecConnectionString);

            return siteSpot.Update(siteId, siteOwner, dateCreate, viewCount, SiteType
              , SiteName, description, siteAddress, SiteLevel, siteMark, siteStatus, siteState, siteCity);
        }

        /// <summary>
        /// These properties are plain accessors without checks; values reach storage only when
        /// create or Update runs.
        /// </summary>
        public string SiteOwner
        {
            get { return siteOwner; }
            set { siteOwner = value; }
        }
        
        public DateTime DateCreate
        {
            get { return dateCreate; }
            set { dateCreate = value; }
        }

        public int ViewCount
        {
            get { return viewCount; }
            set { viewCount = value; }
        }

        public string SiteType
        {
            get { return siteType; }
            set { siteType = value; }
        }

        public string SiteName
        {
            get { return siteName; }
            set { siteName = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string SiteAddress
        {
            get { return siteAddress; }
            set { siteAddress = value; }
        }

        public int SiteLevel
        {
            get { return siteLevel; }
            set { siteLevel = value; }
        }

        public int SiteMark
        {
            get { return siteMark; }
            set { siteMark = value; }
        }

        public int SiteStatus
        {
            get { return siteStatus; }
            set { siteStatus = value; }
        }

        public string SiteState
        {
            get { return siteState; }
            set { siteState = value; }
        }

        public string SiteCity
        {
            get { return siteCity; }
            set { siteCity = value; }
        }
        
    }
}
