using System;
using System.Collections.Generic;

namespace RObjects
{
    // our interface
    public interface IServiceSharedAction
    {
        /// <summary>
        /// Receives the licence list handed over through RemoteActionObject.SetLicenseResult; runs
        /// in the domain that called Cache.Attach.
        /// </summary>
        void LicenseResult(List<LicInfo> validLics);
        void RemoteMessage(string message);
    }
    //a singleton object which holds only the interface
    public class Cache
    {
        /// <summary>
        /// Lazily created with no lock, so two threads racing on the first call can each build an
        /// instance; harmless because all state is static.
        /// </summary>
        static Cache instance = null;
        /// <summary>
        /// Static, so one handler serves every instance; Attach must run before any setter, or the
        /// setter throws NullReferenceException.
        /// </summary>
        public static IServiceSharedAction svcAction;

        Cache() { }

        public static void Attach(IServiceSharedAction serviceAction)
        {
            // A later Attach replaces the earlier handler; only the last one receives results.
            svcAction = serviceAction;
        }

        public static Cache GetInstance()
        {
            if (instance == null)
            {
                instance = new Cache();
            }
            return instance;
        }

        public List<LicInfo> ResultData
        {
            set 
            {
                svcAction.LicenseResult(value);
            }
        }

        public string MessageData
        {
            set
            {
                svcAction.RemoteMessage(value);
            }
        }
    }

    // the remote object which calls the interface method!
    public class RemoteActionObject : MarshalByRefObject
    {
        /// <summary>
        /// Methods run in the domain hosting this object, so they reach the handler attached there.
        /// </summary>
        public void SetLicenseResult(List<LicInfo> validLics)
        {
            // call our singleton (shared between AD)
            Cache.GetInstance().ResultData= validLics;
        }

        public void SetMessage(string message)
        {
            Cache.GetInstance().MessageData = message;
        }

        // No lease: the object lives as long as it is published, however long the monitor stays silent.
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
