/*
 * Defines the archive kinds and intervals that the exchange code uses, plus a tree of property
 * classes for logs. JSONLogData holds a list of Event descriptions and a list of GrpAction groups,
 * and each group holds its Action entries with their options.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace ConfiguratorEldaza
{
    /// <summary>
    /// The order here fixes the enum values; typearh is compared by name.
    /// </summary>
    public enum typearchive { 
        arh60min, arh24hour, arhSutochn, arhMesyac, 
        arhEvtLog, arhActLog, arhVV,
        arhNet,arhYear};
    /// <summary>
    /// Archive requests send this as its ordinal (hour 0, two-hour 1, day 2, month 3), so
    /// reordering it changes what the controller receives.
    /// </summary>
    public enum intervalarh { intarhHour, intarh2Hour, intarhDay, intarhMonth };

    public class Event
    {
        public int code { get; set; }
        public string caption { get; set; }
        public string norm { get; set; }
        public string ack { get; set; }
        public int viewline { get; set; }
    }

    public class Action
    {
        public int code { get; set; }
        public string caption { get; set; }
        public string points { get; set; }
        public IList<string> options { get; set; }
    }

    public class GrpAction
    {
        public int code { get; set; }
        public string caption { get; set; }
        public IList<Action> Actions { get; set; }
    }

    public class JSONLogData
    {
        public IList<Event> Events { get; set; }
        public IList<GrpAction> GrpActions { get; set; }
    }
}
