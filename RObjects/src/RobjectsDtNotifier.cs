/*
 * Forwards text messages from a remote caller to a local handler: SetMessage on the remoting
 * object writes the singleton's MessageData, whose setter calls the attached
 * IDtNotifierSharedAction. Attach must run before any message arrives.
 */
using System;

namespace RObjects
{
    // our interface
    public interface IDtNotifierSharedAction
    {
        void RemoteMessage(string message);
    }
    //a singleton object which holds only the interface
    public class DtNotifierCache
    {
        static DtNotifierCache instance = null;
        /// <summary>
        /// Static, so one handler serves every caller; a later Attach replaces the earlier one.
        /// </summary>
        public static IDtNotifierSharedAction svcAction;

        DtNotifierCache() { }

        public static void Attach(IDtNotifierSharedAction serviceAction)
        {
            svcAction = serviceAction;
        }

        public static DtNotifierCache GetInstance()
        {
            if (instance == null)
            {
                instance = new DtNotifierCache();
            }
            return instance;
        }

        public string MessageData
        {
            set
            {
                // With no handler attached, this throws NullReferenceException back to the caller.
                svcAction.RemoteMessage(value);
            }
        }
    }

    // the remote object which calls the interface method!
    public class DtNotifierActionObject : MarshalByRefObject
    {
        public void SetMessage(string message)
        {
            DtNotifierCache.GetInstance().MessageData = message;
        }
    }

}
