// Stand-in for the host's MAVLink link together with a stand-in UAV, whose own parameters are the
// rows of a .params file (uav.params beside this file).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Threading;

namespace gdGCS.GDMavlink
{
    public class MAVLinkParam
    {
        public double Value { get; set; }
    }

    /// <summary>
    /// The parameters the UAV has reported, by name; null for a name not reported. Written by the
    /// link while the window reads it.
    /// </summary>
    public class MAVLinkParamList
    {
        readonly ConcurrentDictionary<string, MAVLinkParam> reported = new ConcurrentDictionary<string, MAVLinkParam>();

        public MAVLinkParam this[string name]
        {
            get
            {
                MAVLinkParam param;
                return reported.TryGetValue(name, out param) ? param : null;
            }
            set
            {
                reported[name] = value;
            }
        }
    }

    public class MAVConnection
    {
        // The UAV's own values, kept as 32-bit floats as an autopilot keeps them.
        readonly ConcurrentDictionary<string, float> uav = new ConcurrentDictionary<string, float>();

        public MAVLinkParamList ParamList { get; } = new MAVLinkParamList();

        public bool IsConnected { get; } = true;

        /// <summary>
        /// Connects to a UAV that has the parameters of the file, and reads them all once.
        /// </summary>
        public MAVConnection(string paramFile)
        {
            foreach (var line in File.ReadAllLines(paramFile))
            {
                var words = line.Split(new[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (!line.StartsWith("#") && words.Length == 5)
                {
                    uav[words[2]] = float.Parse(words[3], CultureInfo.InvariantCulture);
                }
            }
            ReadAll(CancellationToken.None);
        }

        /// <summary>
        /// The UAV reports each of its parameters, until the token is cancelled.
        /// </summary>
        internal void ReadAll(CancellationToken token)
        {
            foreach (var name in uav.Keys)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }
                Report(name);
            }
        }

        void Report(string name)
        {
            ParamList[name] = new MAVLinkParam { Value = uav[name] };
        }

        /// <summary>
        /// The UAV takes the value only for a name it has, and reports it back; a name it lacks
        /// gets no answer.
        /// </summary>
        public void SetParamEvenIfNotListed(string name, double value)
        {
            if (uav.ContainsKey(name))
            {
                uav[name] = (float)value;
                Report(name);
            }
        }
    }

    public class readAllParams
    {
        /// <summary>
        /// Re-reads every parameter of the connected UAV into its ParamList, and stops when the
        /// token is cancelled. The flag is not used by this stand-in.
        /// </summary>
        public void ReadAllParams(CancellationToken token, bool flag)
        {
            MainView.MavConnection?.ReadAll(token);
        }
    }
}
