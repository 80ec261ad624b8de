// STAND-IN, not the product's workstation program: that program (outside this repository) serves
// IPronounceSvc on each workstation. This console program hosts the same contract over net.tcp at
// net.tcp://localhost:PORT/pronouncesvc/ (Pronounce names the workstation "localhost:PORT") and
// answers each command with the events it implies, computed from the requests: status changes,
// positions within a ten-sentence exercise, counts, a score for a recording, and an errormessage for a
// command it does not know.
// The contract (IPronounceSvc, IPronounceCallback) is compiled in from Pronounce's own file.
// Usage: mono Workstation.exe PORT
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Pronounce
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class Workstation : IPronounceSvc
    {
        const int Sentences = 10;
        readonly List<IPronounceCallback> subscribers = new List<IPronounceCallback>();
        int position;
        readonly HashSet<int> tried = new HashSet<int>();

        public static void Main(string[] args)
        {
            var host = new ServiceHost(new Workstation());
            host.AddServiceEndpoint(typeof(IPronounceSvc), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + args[0] + "/pronouncesvc/");
            host.Open();
            Console.WriteLine("Workstation stand-in on net.tcp://localhost:" + args[0] + "/pronouncesvc/");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public void SubscribeToEvents()
        {
            IPronounceCallback callback = OperationContext.Current.GetCallbackChannel<IPronounceCallback>();
            lock (subscribers) subscribers.Add(callback);
            // The greeting goes to the new subscriber only: the others' state stays as it is.
            SendTo(new[] { callback }, "host " + Environment.MachineName, "user " + Environment.UserName, "countsentences " + Sentences, "currentposition " + position, "status ready");
        }

        public void UnsubscribeToEvents()
        {
            IPronounceCallback callback = OperationContext.Current.GetCallbackChannel<IPronounceCallback>();
            lock (subscribers) subscribers.Remove(callback);
        }

        public string ProcessRequest(string request)
        {
            Console.WriteLine("Request: " + request);
            string[] words = request.Split(new[] { ' ' }, 2);
            string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "next":
                    return Move(position + 1);
                case "previous":
                    return Move(position - 1);
                case "gotoposition":
                    int target;
                    return int.TryParse(argument, out target) ? Move(target) : Fail("gotoposition needs a number: " + argument);
                case "say":
                    Send("status listening", "status ready");
                    break;
                case "play":
                    Send("status playing", "status ready");
                    break;
                case "record":
                    // The score is worked out from the sentence and how often it was tried.
                    int score = 100 - 7 * ((position + tried.Count) % 5);
                    tried.Add(position);
                    Send("status recording", "score " + score, "triedsentences " + tried.Count, "status ready");
                    break;
                case "nop":
                    break;
                default:
                    return Fail("unknown command: " + request);
            }
            return "ok";
        }

        string Move(int target)
        {
            if (target < 0 || target >= Sentences)
            {
                return Fail("position " + target + " is outside 0.." + (Sentences - 1));
            }
            position = target;
            Send("currentposition " + position);
            return "ok";
        }

        string Fail(string description)
        {
            Send("errormessage errgeneric¤" + description);
            return "failed";
        }

        void Send(params string[] events)
        {
            IPronounceCallback[] targets;
            lock (subscribers) targets = subscribers.ToArray();
            SendTo(targets, events);
        }

        void SendTo(IPronounceCallback[] targets, params string[] events)
        {
            foreach (IPronounceCallback target in targets)
            {
                try
                {
                    foreach (string e in events) target.OnEvent(e);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Subscriber dropped: " + ex.Message);
                    lock (subscribers) subscribers.Remove(target);
                }
            }
        }
    }
}
