// Stand-in for the Unity engine: UnityEngine.Ping. There is no internet here: only loopback addresses are pinged
// (for real); a ping to any other address never gets an answer (isDone stays false, time -1), as in Unity.
using System.Net;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class Ping
    {
        volatile bool done;
        volatile int roundTrip = -1;

        public Ping(string address)
        {
            ip = address;
            if (IPAddress.TryParse(address, out IPAddress addr) && IPAddress.IsLoopback(addr))
                Task.Run(async () =>
                {
                    try
                    {
                        using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
                        {
                            var reply = await p.SendPingAsync(addr, 2000);
                            if (reply.Status != System.Net.NetworkInformation.IPStatus.Success) return;
                            roundTrip = (int)reply.RoundtripTime;
                            done = true;
                        }
                    }
                    catch (System.Exception) { }
                });
        }

        public bool isDone => done;
        public int time => roundTrip;
        public string ip { get; }
    }
}
