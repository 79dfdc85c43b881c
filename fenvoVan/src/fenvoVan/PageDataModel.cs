/*
 * Base for page data. Subclasses override the three configuration hooks, which ConfigService calls
 * when it loads a page and when it writes in two passes.
 */
using System.Collections.Generic;

namespace fenvoVan
{
    /// <summary>
    /// The data behind a page, read from and written into the configuration being edited.
    /// </summary>
    public class PageDataModel : DataModel
    {
        protected ParentPageData parentPage;

        public string PageName { get; set; }

        /// <summary>
        /// Set by Modified and never reset here.
        /// </summary>
        public bool IsModified { get; private set; }

        public void Modified()
        {
            IsModified = true;
        }

        /// <summary>
        /// Ignores gtype here; subclasses may answer by list type.
        /// </summary>
        public virtual string GetPageName(Garlevik.GroupListTypeEnum gtype)
        {
            return PageName;
        }

        public virtual bool IsValidated(List<string> errorList)
        {
            return true;
        }

        public virtual bool RenamePage(string newName)
        {
            PageName = newName;
            return true;
        }

        public virtual void FromConfigurationManger()
        {
        }

        public virtual void ToConfigurationManger()
        {
        }

        public virtual void ToConfigurationMangerFirstOrder()
        {
        }

        /// <summary>
        /// Compares against the data names of all registered pages, this page's own included if it
        /// is registered.
        /// </summary>
        protected bool pageExisted(string name)
        {
            foreach (ConfigviewTemplate page in ConfigService.GetConfigService().GetPages())
            {
                if (page.PageData != null && page.PageData.PageName == name)
                    return true;
            }
            return false;
        }
    }
}
