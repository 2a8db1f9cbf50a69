/*
 * Holds the seven garage slots shown to the user and translates between them and the server. The
 * constructor fills the slots in order from a list of server windows and gives each remaining slot
 * a disabled default, so all seven properties are non-null afterwards. GarageCountString
 * summarizes how many slots are enabled. GetRequest packs the enabled slots, in slot order, into a
 * GarageRequest. Each slot property raises PropertyChanged when it is replaced.
 */
using Patriot.Models.Requests;
using Patriot.Models.Unit;
using Patriot.Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Patriot.Models.UI
{
    public class GarageSettings : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Slots 0 to 6 are separate properties, so each pass over them is written out seven times;
        /// a change to the slot count has to touch the constructor, GarageCountString,
        /// GetGarageItemsList and GetRequest.
        /// </summary>
        private GarageItem _garageItem0 = null;

        public GarageItem GarageItem0
        {
            get { return _garageItem0; }
            set { _garageItem0 = value; RaisePropertyChanged("GarageItem0"); }
        }

        private GarageItem _garageItem1 = null;

        public GarageItem GarageItem1
        {
            get { return _garageItem1; }
            set { _garageItem1 = value; RaisePropertyChanged("GarageItem1"); }
        }

        private GarageItem _garageItem2 = null;

        public GarageItem GarageItem2
        {
            get { return _garageItem2; }
            set { _garageItem2 = value; RaisePropertyChanged("GarageItem2"); }
        }

        private GarageItem _garageItem3 = null;

        public GarageItem GarageItem3
        {
            get { return _garageItem3; }
            set { _garageItem3 = value; RaisePropertyChanged("GarageItem3"); }
        }

        private GarageItem _garageItem4 = null;

        public GarageItem GarageItem4
        {
            get { return _garageItem4; }
            set { _garageItem4 = value; RaisePropertyChanged("GarageItem4"); }
        }

        private GarageItem _garageItem5 = null;

        public GarageItem GarageItem5
        {
            get { return _garageItem5; }
            set { _garageItem5 = value; RaisePropertyChanged("GarageItem5"); }
        }

        private GarageItem _garageItem6 = null;

        public GarageItem GarageItem6
        {
            get { return _garageItem6; }
            set { _garageItem6 = value; RaisePropertyChanged("GarageItem6"); }
        }

        /// <summary>
        /// Counts the enabled slots, treating a null slot as disabled. Three enabled slots give "3"
        /// followed by LabelActive, and none gives the inactive label. The value is computed on
        /// each read, and nothing here raises PropertyChanged for it when a slot's Enabled flag
        /// changes.
        /// </summary>
        public string GarageCountString
        {
            get
            {
                var i = 0;
                if (GarageItem0?.Enabled ?? false)
                {
                    i++;
                }

                if (GarageItem1?.Enabled ?? false)
                {
                    i++;
                }

                if (GarageItem2?.Enabled ?? false)
                {
                    i++;
                }

                if (GarageItem3?.Enabled ?? false)
                {
                    i++;
                }

                if (GarageItem4?.Enabled ?? false)
                {
                    i++;
                }

                if (GarageItem5?.Enabled ?? false)
                {
                    i++;
                }

                if (GarageItem6?.Enabled ?? false)
                {
                    i++;
                }

                if (i > 0)
                {
                    return $"{i} {Strings.LabelActive}";
                }

                // Falls back to an empty string if the resource lookup returns null.
                return Strings.LabelInactive ?? "";
            }
        }
        #endregion Properties

        /// <summary>
        /// Takes server windows from the front of the list and removes each one it uses with
        /// RemoveAt. The caller's list therefore loses up to seven leading items, and any items
        /// past the seventh stay in it unused. A null or empty list leaves every slot to the
        /// defaults below.
        /// </summary>
        public GarageSettings(List<VirtualGarageItem> items)
        {
            if (items != null)
            {
                if (items.Any())
                {
                    GarageItem0 = new GarageItem(items[0].TimeStart, items[0].TimeStop);
                    items.RemoveAt(0);
                }

                if (items.Any())
                {
                    GarageItem1 = new GarageItem(items[0].TimeStart, items[0].TimeStop);
                    items.RemoveAt(0);
                }

                if (items.Any())
                {
                    GarageItem2 = new GarageItem(items[0].TimeStart, items[0].TimeStop);
                    items.RemoveAt(0);
                }

                if (items.Any())
                {
                    GarageItem3 = new GarageItem(items[0].TimeStart, items[0].TimeStop);
                    items.RemoveAt(0);
                }

                if (items.Any())
                {
                    GarageItem4 = new GarageItem(items[0].TimeStart, items[0].TimeStop);
                    items.RemoveAt(0);
                }

                if (items.Any())
                {
                    GarageItem5 = new GarageItem(items[0].TimeStart, items[0].TimeStop);
                    items.RemoveAt(0);
                }

                if (items.Any())
                {
                    GarageItem6 = new GarageItem(items[0].TimeStart, items[0].TimeStop);
                    items.RemoveAt(0);
                }
            }

            // Slots without a server window become disabled defaults; GetGarageItemsList relies on
            // no slot being null.
            if (GarageItem0 == null)
            {
                GarageItem0 = new GarageItem();
            }

            if (GarageItem1 == null)
            {
                GarageItem1 = new GarageItem();
            }

            if (GarageItem2 == null)
            {
                GarageItem2 = new GarageItem();
            }

            if (GarageItem3 == null)
            {
                GarageItem3 = new GarageItem();
            }

            if (GarageItem4 == null)
            {
                GarageItem4 = new GarageItem();
            }

            if (GarageItem5 == null)
            {
                GarageItem5 = new GarageItem();
            }

            if (GarageItem6 == null)
            {
                GarageItem6 = new GarageItem();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is subscribed.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns the enabled slots in slot order as a new list, so removing from it does not
        /// affect the slots. It reads Enabled without null checks, so a slot set to null after
        /// construction throws NullReferenceException here.
        /// </summary>
        public List<GarageItem> GetGarageItemsList()
        {
            var result = new List<GarageItem>();
            if (GarageItem0.Enabled)
            {
                result.Add(GarageItem0);
            }

            if (GarageItem1.Enabled)
            {
                result.Add(GarageItem1);
            }

            if (GarageItem2.Enabled)
            {
                result.Add(GarageItem2);
            }

            if (GarageItem3.Enabled)
            {
                result.Add(GarageItem3);
            }

            if (GarageItem4.Enabled)
            {
                result.Add(GarageItem4);
            }

            if (GarageItem5.Enabled)
            {
                result.Add(GarageItem5);
            }

            if (GarageItem6.Enabled)
            {
                result.Add(GarageItem6);
            }

            return result;
        }

        /// <summary>
        /// Enabled slots are packed into consecutive request fields regardless of their slot
        /// numbers. If only slots 2 and 5 are enabled, they fill TimeStart0/TimeStop0 and
        /// TimeStart1/TimeStop1. The later request fields are left as GarageRequest initializes
        /// them.
        /// </summary>
        public GarageRequest GetRequest(string token, long unitId)
        {
            var request = new GarageRequest()
            {
                AccessToken = token,
                UnitId = unitId
            };

            var itemsList = GetGarageItemsList();

            if (itemsList.Any())
            {
                // Each block reads the head of the list and then removes it, so the next block
                // always reads index 0; the values are already in minutes.
                request.TimeStart0 = itemsList[0].GetStartTimestamp();
                request.TimeStop0 = itemsList[0].GetEndTimeStamp();
                itemsList.RemoveAt(0);
            }

            if (itemsList.Any())
            {
                request.TimeStart1 = itemsList[0].GetStartTimestamp();
                request.TimeStop1 = itemsList[0].GetEndTimeStamp();
                itemsList.RemoveAt(0);
            }

            if (itemsList.Any())
            {
                request.TimeStart2 = itemsList[0].GetStartTimestamp();
                request.TimeStop2 = itemsList[0].GetEndTimeStamp();
                itemsList.RemoveAt(0);
            }

            if (itemsList.Any())
            {
                request.TimeStart3 = itemsList[0].GetStartTimestamp();
                request.TimeStop3 = itemsList[0].GetEndTimeStamp();
                itemsList.RemoveAt(0);
            }

            if (itemsList.Any())
            {
                request.TimeStart4 = itemsList[0].GetStartTimestamp();
                request.TimeStop4 = itemsList[0].GetEndTimeStamp();
                itemsList.RemoveAt(0);
            }

            if (itemsList.Any())
            {
                request.TimeStart5 = itemsList[0].GetStartTimestamp();
                request.TimeStop5 = itemsList[0].GetEndTimeStamp();
                itemsList.RemoveAt(0);
            }

            if (itemsList.Any())
            {
                // The last block does not remove the item because the list is not read again.
                request.TimeStart6 = itemsList[0].GetStartTimestamp();
                request.TimeStop6 = itemsList[0].GetEndTimeStamp();
            }

            return request;
        }
    }
}
