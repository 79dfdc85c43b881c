/*
 * Holds the editable list of receive private call ranges for one page and moves it to and from the
 * gateway configuration's PrivateListDict, keyed by the page name. Ranges are kept as string pairs
 * in a BindingList so edits can be bound directly. Validation first drops rows with both ends
 * blank, then requires each remaining row to have begin no greater than end.
 * FromConfigurationManger loads the ranges as text, and ToConfigurationMangerFirstOrder parses
 * them back to integers. RXPrivateType pairs a list type code with display text, and its ToString
 * returns that text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Collections;
using Garlevik;

namespace fenvoVan
{
    class RxPrivate : PageDataModel
    {
        private Garlevik.GroupListTypeEnum listType;

        public BindingList<RXPrivateCallRange> RxPrivateCallRanges
        {
            get { return rxPrivateCallRanges; }
            set { rxPrivateCallRanges = value; }
        }

        /// <summary>
        /// Created at construction and never null unless the setter is given null; the
        /// parameterless constructor attaches its change handler to this instance.
        /// </summary>
        private BindingList<RXPrivateCallRange> rxPrivateCallRanges = new BindingList<RXPrivateCallRange>();

        private void SetListDefaultType()
        {
            // all both as default
            ListType = Garlevik.GroupListTypeEnum.BOTH;  
        }
        public RxPrivate()
        {
            SetListDefaultType();

            rxPrivateCallRanges.ListChanged += new ListChangedEventHandler(rxPrivateCallRanges_ListChanged);
        }

        /// <summary>
        /// Any add, remove, reset or item property change in the range list marks the page as
        /// modified.
        /// </summary>
        void rxPrivateCallRanges_ListChanged(object sender, ListChangedEventArgs e)
        {
            Modified();
            
        }

        /// <summary>
        /// Returns false at the first range whose begin or end is above 254; a blank end counts as
        /// 0, so ("", "") passes. Non-numeric text makes Convert.ToInt32 throw instead of returning
        /// false.
        /// </summary>
        public bool IsInCapacityRange()
        {
            bool ret = true;
            foreach (RXPrivateCallRange range in this.rxPrivateCallRanges)
            {
                if (!range.IsCapacityRange())
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }

        public Garlevik.GroupListTypeEnum ListType
        {
            get { return listType; }
            set { listType = Garlevik.GroupListTypeEnum.BOTH; }
        }

        /// <summary>
        /// Returns the page name only when the requested list type equals this page's type, and an
        /// empty string otherwise.
        /// </summary>
        public override string GetPageName(Garlevik.GroupListTypeEnum gtype)
        {
            string ret = string.Empty;
            if (this.ListType == gtype)
                ret = base.PageName;
            return ret;
        }
        /// <summary>
        /// Decrementing i after a removal makes the row that shifted into slot i get checked too.
        /// For example, with rows [A, blank, blank, B], i=1 removes the first blank, i goes back to
        /// 0, then i=1 finds the second blank. Each removal raises ListChanged.
        /// </summary>
        private void RemoveEmptyRow()
        {
            for (int i = 0; i < this.rxPrivateCallRanges.Count; i++)
            {
                RXPrivateCallRange range = this.rxPrivateCallRanges[i];
                if (range.IsEmpty())
                {
                    this.rxPrivateCallRanges.Remove(range);
                    i--;
                }
            }
        }

        private bool allPrivateEnabled;
        public bool AllPrivateEnabled
        {
            get { return this.allPrivateEnabled; }
            // Calls Modified only when the value actually changes, so setting the same value twice
            // does not mark the page dirty.
            set
            {

                if (this.allPrivateEnabled != value)
                {
                    this.allPrivateEnabled = value;
                    this.Modified();
                }
            }
        }

        public RxPrivate(ParentPageData prPage)
        {
            base.parentPage = prPage;
            SetListDefaultType();
        }

        /// <summary>
        /// Blank rows are removed before checking, so untouched rows from AddNext do not fail
        /// validation. A single failing row adds one localized message and stops the loop. For
        /// example, ("5","3") fails because 5 &gt; 3.
        /// </summary>
        public override bool IsValidated(List<string> errorList)
        {

            RemoveEmptyRow();

            bool ret = true;
            for (int i = 0; i < this.RxPrivateCallRanges.Count; i++)
            {
                if (!this.RxPrivateCallRanges[i].isValid())
                {
                    ret = false;
                    break;
                }
            }


            if (!ret)
            {
                String INVALID_RX_PRIVATE_PAGE_MSG = ConfigService.GetConfigService().RHandler.GetString("INVALID_RX_PRIVATE_PAGE_MSG");
                errorList.Add(INVALID_RX_PRIVATE_PAGE_MSG);
            }
            return ret;
        }

        /// <summary>
        /// At most 14 rows are kept; calls beyond that are silently ignored. New rows start with
        /// both ends blank.
        /// </summary>
        public void AddNext()
        {
            if (this.rxPrivateCallRanges.Count < 14)
            {
                RXPrivateCallRange range = new RXPrivateCallRange("", "");
                this.rxPrivateCallRanges.Add(range);
            }
        }

        /// <summary>
        /// RemoveAt throws ArgumentOutOfRangeException when the index is outside the list.
        /// </summary>
        public void DeleteRow(int index)
        {
            this.rxPrivateCallRanges.RemoveAt(index);
        }


        /// <summary>
        /// Returns true only when the rename happened. Dependent references are renamed while
        /// PageName still holds the old name, so that call must come before the assignment.
        /// </summary>
        public override bool RenamePage(string newName)
        {
            bool ret = pageExisted(newName);
            if (!ret)
            {
                ConfigService.GetConfigService().RefDependcyRename("RX_PRIVATE_LIST", base.PageName, newName);
                PageName = newName;
            }

            return !ret;
        }
        /// <summary>
        /// The fields are assigned directly, so the AllPrivateEnabled setter's Modified call is
        /// bypassed. Loaded ranges are appended to whatever rows are already in the list. A missing
        /// page name throws only when the dictionary holds other entries, and an empty dictionary
        /// leaves the defaults.
        /// </summary>
        public override void FromConfigurationManger()
        {
            IDictionary<string, Garlevik.GroupListType> dict = ConfigService.GetConfigService().GwCfgManager.PrivateListDict;
            if (dict.ContainsKey(PageName))
            {
                Garlevik.GroupListType groupList = dict[PageName];

                this.allPrivateEnabled = groupList.WildcardFlag;

                this.listType = groupList.SlotGroupListType;

                foreach (Garlevik.GroupRange range in groupList.GroupRanges)
                {
                    RXPrivateCallRange pCallRange = new RXPrivateCallRange(range.GrpBegin.ToString(), range.GrpEnd.ToString());
                    this.rxPrivateCallRanges.Add(pCallRange);
                }
            }
            else if (dict.Count > 0)
            {
                throw new Exception("private Name Mismatch");
            }
        }
        public override void ToConfigurationManger()
        {
        }


        /// <summary>
        /// Invalid rows are left out of the written ranges without any error. The entry is added
        /// only when the page name is not yet a key, so an existing entry for this name is left
        /// unchanged.
        /// </summary>
        public override void ToConfigurationMangerFirstOrder()
        {

            RemoveEmptyRow();

            Garlevik.GwCfg gw = ConfigService.GetConfigService().GwCfgManager;
            IList<Garlevik.GroupRange> ranges = new List<Garlevik.GroupRange>();
            Garlevik.GroupListType groupList = new Garlevik.GroupListType();

            groupList.WildcardFlag = this.allPrivateEnabled;
            groupList.SlotGroupListType = this.listType;

            for (int i = 0; i < RxPrivateCallRanges.Count; i++)
            {
                if (this.RxPrivateCallRanges[i].isValid())
                {
                    Garlevik.GroupRange range = new Garlevik.GroupRange();
                    // isValid already confirmed that both ends are non-empty, but non-numeric text
                    // still throws here.
                    range.GrpBegin = System.Convert.ToInt32(this.RxPrivateCallRanges[i].CallIDBegin);
                    range.GrpEnd = System.Convert.ToInt32(this.RxPrivateCallRanges[i].CallIDEnd);
                    ranges.Add(range);
                }
            }
            groupList.GroupRanges = ranges;
            groupList.Name = this.PageName;

            if (!gw.PrivateListDict.ContainsKey(PageName))
            {
                gw.PrivateListDict.Add(PageName,groupList);
            }
        }
    }

    //rxPrivateCallRanges is a data.property under Rx PrivateList Page control
    class RXPrivateCallRange : DataModel
    {
        private string callIDBegin;
        private string callIDEnd;

        /// <summary>
        /// Assigns the fields directly, so construction raises no PropertyChanged events.
        /// </summary>
        public RXPrivateCallRange(string idBegin, string idEnd)
        {
            callIDBegin = idBegin;
            callIDEnd = idEnd;
        }

        public bool IsEmpty()
        {
            bool ret = false;
            if (string.IsNullOrEmpty(callIDBegin) && string.IsNullOrEmpty(callIDEnd))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// A row with only one end filled is invalid, unlike IsEmpty, which requires both ends to
        /// be blank.
        /// </summary>
        public bool isValid()
        {
            bool ret = true;
            if (string.IsNullOrEmpty(callIDBegin) || string.IsNullOrEmpty(callIDEnd))
                ret = false;
            if (ret)
            {
                int beginValue = System.Convert.ToInt32(CallIDBegin);
                int endValue = System.Convert.ToInt32(CallIDEnd);
                if (beginValue > endValue)
                    ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Blank ends are treated as 0, and both ends must be at most 254. Begin-versus-end order
        /// is not checked here.
        /// </summary>
        public bool IsCapacityRange()
        {
            bool ret = false;
            int beginValue = 0;
            if (!string.IsNullOrEmpty(this.callIDBegin))
                beginValue = System.Convert.ToInt32(CallIDBegin);
            int endValue = 0;
            if (!string.IsNullOrEmpty(this.callIDEnd))
                endValue = System.Convert.ToInt32(CallIDEnd);
            if (beginValue <= 254 && endValue <= 254)
            {
                ret = true;
            }
            return ret;
        }

        public string CallIDBegin
        {
            get { return callIDBegin; }
            set
            {
                // Raises PropertyChanged only on a real change, so a containing BindingList
                // reports an item change only then.
                if (this.callIDBegin != value)
                {
                    this.callIDBegin = value;
                    this.OnPropertyChanged("CallIDBegin");
                }
            }
        }

        public string CallIDEnd
        {
            get { return callIDEnd; }
            set
            {
                if (this.callIDEnd != value)
                {
                    this.callIDEnd = value;
                    this.OnPropertyChanged("CallIDEnd");
                }
            }
        }
    }
    //this is public class for root RX privateList
    public class RXPrivateType
    {
        private Garlevik.GroupListTypeEnum typeCode;
        private string typeDisplay; 
        public string TypeDisplay
        {
            get { return this.typeDisplay; }
            set { this.typeDisplay = value; }
        }
        public Garlevik.GroupListTypeEnum TypeCode
        {
            get { return this.typeCode; }
            set { this.typeCode = value; }
        }
        /// <summary>
        /// Controls that display items through ToString show TypeDisplay, which is null until it is
        /// set.
        /// </summary>
        public override string ToString()
        {
           
            return TypeDisplay;
        }
        public RXPrivateType()
        {
            
        }
    }
}
