/*
 * Keeps one shared editing session: the configuration being edited, the string resources and the
 * pages registered under string keys. MainWindow registers pages, and each RX_PRIVATE_LIST page
 * gets an RxPrivate data object loaded from GwCfgManager. WritePagesToConfiguration later collects
 * the data of every registered page into a new configuration. Configurations are created and
 * opened through a CfgMgr rooted at a folder under the user's application data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Garlevik;

namespace fenvoVan
{
    /// <summary>
    /// Holds the configuration being edited and the pages registered against it.
    /// </summary>
    public class ConfigService
    {
        /// <summary>
        /// Created on the first GetConfigService call. Later calls return the same instance, so
        /// every window and test shares its state.
        /// </summary>
        private static ConfigService configService;
        private Dictionary<string, List<ConfigviewTemplate>> pages = new Dictionary<string, List<ConfigviewTemplate>>();
        private string activeFile;

        private ConfigService()
        {
            RHandler = new ResourceHandler();
            // This newly created configuration stays in place until SetConfigurationName or an
            // assignment replaces it.
            GwCfgManager = GetCfgMgr().CreateConfig();
        }

        public static ConfigService GetConfigService()
        {
            if (configService == null)
                configService = new ConfigService();
            return configService;
        }

        public ResourceHandler RHandler { get; private set; }

        public GwCfg GwCfgManager { get; set; }

        public bool DisableAllControls { get; set; }

        public static string getDefaultConfigDirectory()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "fenvoVan");
            // CreateDirectory does nothing if the folder exists, so every caller can count on it
            // being there.
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static CfgMgr GetCfgMgr()
        {
            // CfgMgr joins the folder and the file name as plain strings.
            return new CfgMgr(getDefaultConfigDirectory() + Path.DirectorySeparatorChar);
        }

        public List<string> GetConfigFiles(string pattern)
        {
            List<string> files = new List<string>();
            foreach (string file in Directory.GetFiles(getDefaultConfigDirectory(), pattern))
                files.Add(Path.GetFileName(file));
            // Ordinal order compares character codes, so "B.gwcfg" sorts before "a.gwcfg".
            files.Sort(StringComparer.Ordinal);
            return files;
        }

        public void SetConfigurationName(string name)
        {
            // activeFile changes only after OpenConfig returns, so a failed open leaves the name
            // unchanged.
            GwCfgManager = GetCfgMgr().OpenConfig(name);
            activeFile = name;
        }

        public string GetActiveFile()
        {
            return activeFile;
        }

        public void RegisterPage(ConfigviewTemplate page, string key)
        {
            if (!pages.ContainsKey(key))
                pages.Add(key, new List<ConfigviewTemplate>());
            // A page registered twice appears twice.
            pages[key].Add(page);
            // Only this key gets a data object, and it is filled from GwCfgManager at once, so the
            // configuration must be set before registering.
            if (key == "RX_PRIVATE_LIST")
            {
                RxPrivate data = new RxPrivate();
                data.PageName = page.PageName;
                page.PageData = data;
                data.FromConfigurationManger();
            }
        }

        public void DeregisterPage(ConfigviewTemplate page, string key)
        {
            if (pages.ContainsKey(key))
                pages[key].Remove(page);
        }

        public List<ConfigviewTemplate> GetPages()
        {
            // A new flat list, so callers can change it without touching the registrations; its
            // order follows the dictionary's enumeration.
            List<ConfigviewTemplate> all = new List<ConfigviewTemplate>();
            foreach (List<ConfigviewTemplate> list in pages.Values)
                all.AddRange(list);
            return all;
        }

        /// <summary>
        /// Moves the private list from oldName to newName and renames it. Any other key, or an
        /// oldName not in the dictionary, changes nothing.
        /// </summary>
        public void RefDependcyRename(string key, string oldName, string newName)
        {
            IDictionary<string, GroupListType> dict = GwCfgManager.PrivateListDict;
            if (key == "RX_PRIVATE_LIST" && dict.ContainsKey(oldName))
            {
                GroupListType groupList = dict[oldName];
                dict.Remove(oldName);
                groupList.Name = newName;
                dict.Add(newName, groupList);
            }
        }

        /// <summary>
        /// Writes the data of every registered page into a fresh configuration, which becomes
        /// GwCfgManager.
        /// </summary>
        public void WritePagesToConfiguration()
        {
            GwCfgManager = GetCfgMgr().CreateConfig();
            List<PageDataModel> dataList = new List<PageDataModel>();
            foreach (ConfigviewTemplate page in GetPages())
            {
                if (page.PageData != null)
                    dataList.Add(page.PageData);
            }
            // Every first-order write runs before any ordinary write, across all pages.
            foreach (PageDataModel data in dataList)
                data.ToConfigurationMangerFirstOrder();
            foreach (PageDataModel data in dataList)
                data.ToConfigurationManger();
        }
    }
}
