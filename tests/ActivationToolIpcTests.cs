/*
 * Starts the activation tool's executable in a folder of its own, with settings pointing at a
 * local LicenseServer, and plays the product's side of the tool's IPC protocol. The test publishes
 * a Product object on a channel whose name ends in the server's port, because the tool connects
 * back to that name and reports its first generic validation there without being asked. It then
 * calls the tool's own service at a second IPC URL built from the same port. Each request is
 * answered asynchronously through LicenseValidationResult, which Next waits on. The finally block
 * kills a tool that did not exit and unregisters the channel, so later tests can register the same
 * name again.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Pridelio.Shared;
using Xunit;

/// <summary>
/// The activation tool started as the product starts it, driven through its IPC service; this test
/// plays the product's side (IApplicationSharedAction).
/// </summary>
[Collection("registry")]
public class ActivationToolIpcTests
{
    /// <summary>
    /// Results arrive on a remoting thread and reach the test thread through the blocking queue, in
    /// the order the tool sent them.
    /// </summary>
    public class Product : MarshalByRefObject, IApplicationSharedAction
    {
        public readonly BlockingCollection<ValidationResult> Results = new BlockingCollection<ValidationResult>();

        public void LicenseValidationResult(ValidationResult result) { Results.Add(result); }

        public string[] GetSWIDs() { return new[] { "PRON" }; }

        /// <summary>
        /// Returning null gives the marshalled object no lease, so it stays reachable however long
        /// the tool takes to call back.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }

        public ValidationResult Next()
        {
            ValidationResult result;
            // Waits up to 60 seconds, so a missing result fails the test instead of hanging it.
            // TryTake removes what it returns, so each call yields the next result in order.
            Assert.True(Results.TryTake(out result, 60000), "no result from the activation tool");
            return result;
        }
    }

    [Fact]
    public void ServesTheProductFromItsStart()
    {
        using (var server = new LicenseServer())
        {
            string folder = Programs.CopyOf("Pridelio.ActivationTool.exe", "Pridelio.ActivationTool.exe.config", "Pridelio.Shared.dll", "HiddenStrings.dll", "log4net.dll");
            Programs.SetAppSettings(Path.Combine(folder, "Pridelio.ActivationTool.exe.config"), server.Settings);

            var product = new Product();
            var channel = new IpcServerChannel("PridelioApplication" + server.Settings["port"]);
            ChannelServices.RegisterChannel(channel, false);
            RemotingServices.Marshal(product, "ApplicationSharedAction");
            // The channel and the marshalled object must exist before the tool starts, since its
            // first result arrives unrequested.
            using (Process tool = Programs.Start("Pridelio.ActivationTool.exe", "", folder))
            {
                try
                {
                    ValidationResult first = product.Next();
                    Assert.Equal(LicenseProcessType.GenericValidation, first.ProcessType);
                    Assert.True(first.Result);

                    var service = (IActivationToolSharedAction)Activator.GetObject(typeof(IActivationToolSharedAction), "ipc://PridelioActivationTool" + server.Settings["port"] + "/ActivationToolSharedAction");
                    service.StartSilentActivationProcess(new[] { "PRON" }, "PRON12345678901234567890123456789012");
                    ValidationResult silent = product.Next();
                    // Comparing the four fields as one array shows all of them in a failure
                    // message.
                    Assert.Equal(new object[] { LicenseProcessType.SilentActivation, false, 1, 101 }, new object[] { silent.ProcessType, silent.Result, silent.ErrorCode, silent.ErrorSubCode });

                    service.StartUpdateLicensesProcess();
                    ValidationResult update = product.Next();
                    Assert.Equal(new object[] { LicenseProcessType.UpdateLicenses, 2, 201 }, new object[] { update.ProcessType, update.ErrorCode, update.ErrorSubCode });

                    service.StartUninstallationProcess("/tmp");
                    Assert.Equal(LicenseProcessType.Uninstallation, product.Next().ProcessType);

                    service.ShutDown();
                    // ShutDown should end the tool's process; the wait is bounded to 30 seconds.
                    Assert.True(tool.WaitForExit(30000), "the tool did not end");
                }
                finally
                {
                    if (!tool.HasExited) tool.Kill();
                    RemotingServices.Disconnect(product);
                    ChannelServices.UnregisterChannel(channel);
                }
            }
        }
    }
}
