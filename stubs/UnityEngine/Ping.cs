// Stand-in for the Unity engine: UnityEngine.Ping. There is no internet here: only loopback addresses are pinged
// (for real); an address that STANDIN_HOSTS names ("203.0.113.10=127.0.0.1") is pinged at its target there; a ping
// to any other address never gets an answer (isDone stays false, time -1), as in Unity.
using System.Net;

namespace UnityEngine
{
    public sealed class Ping
    {
        volatile bool done;
        volatile int roundTrip = -1;

        public Ping(string address)
        {
            ip = address;
            foreach (string entry in (System.Environment.GetEnvironmentVariable("STANDIN_HOSTS") ?? "").Split(','))
                if (entry.Split('=')[0].Trim() == address && entry.Contains("=")) address = entry.Split('=')[1].Split(':')[0].Trim();
            if (IPAddress.TryParse(address, out IPAddress addr) && IPAddress.IsLoopback(addr))
                try
                {
                    // Answered at once: a loopback reply takes well under a frame.
                    using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
                    {
                        var reply = p.Send(addr, 2000);
                        if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                        {
                            roundTrip = (int)reply.RoundtripTime;
                            done = true;
                        }
                    }
                }
                catch (System.Exception) { }
        }

        public bool isDone => done;
        public int time => roundTrip;
        public string ip { get; }
    }
}
