/*
 * Exercises the activation tool's licence operations in process, against a LicenseServer that
 * refuses every licence operation, and checks the exact codes in each ValidationResult. The
 * constructor wires the helpers in dependency order: configuration first, then installations, then
 * licences, and last ProcessesHelper, which takes all of them. Offline flows are driven through an
 * OfflineFlowData whose callbacks supply the request file, licence file and installation id, and
 * whose Finished callback captures the result. Each test instance gets its own server and disposes
 * it afterwards. MessageFormsTests separately checks that the tool's message forms place their
 * buttons so a click reaches them.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Pridelio.ActivationTool.Core;
using Pridelio.ActivationTool.Core.Offline.Base;
using Pridelio.ActivationTool.Core.Offline.Processes;
using Pridelio.Shared;
using Xunit;

/// <summary>
/// The activation tool's licence operations through its real helpers, against the licence-server
/// stand-in, which refuses every licence operation.
/// </summary>
[Collection("registry")]
public class ActivationToolTests : System.IDisposable
{
    const string Token = "PRON12345678901234567890123456789012";
    /// <summary>
    /// A new server per test instance. Dispose stops it, and AStoppedServerGives500 stops it early.
    /// </summary>
    readonly LicenseServer server = new LicenseServer();
    readonly ConfigurationHelper config;
    readonly InstallationHelper installations;
    readonly LicenseHelper licenses;
    readonly ProcessesHelper processes;

    public ActivationToolTests()
    {
        config = new ConfigurationHelper(server.Settings);
        installations = new InstallationHelper(config);
        licenses = new LicenseHelper(config, installations, new XmlRsaManager());
        processes = new ProcessesHelper(new ServiceHelper(config), new ClientMachineIdHelper(), installations, licenses, config);
    }

    public void Dispose()
    {
        server.Dispose();
    }

    /// <summary>
    /// ok defaults to false because most operations here are expected to fail. The three fields are
    /// compared as one array so a mismatch shows all of them.
    /// </summary>
    static void AssertCodes(ValidationResult result, LicenseProcessType type, int code, int subCode, bool ok = false)
    {
        Assert.Equal(type, result.ProcessType);
        Assert.Equal(new object[] { ok, code, subCode }, new object[] { result.Result, result.ErrorCode, result.ErrorSubCode });
    }

    /// <summary>A licence file with a signature of a key that is not the product's.</summary>
    string ForeignLicense()
    {
        // PreserveWhitespace keeps the saved bytes identical to what was signed, so only the key
        // can make the signature check fail.
        var doc = new XmlDocument { PreserveWhitespace = true };
        doc.LoadXml("<license><feature><name>Pronounce</name></feature></license>");
        using (var foreignKey = new System.Security.Cryptography.RSACryptoServiceProvider(2048))
        {
            var signed = new System.Security.Cryptography.Xml.SignedXml(doc) { SigningKey = foreignKey };
            // An empty URI references the whole document. The enveloped transform leaves the
            // signature element out of the digest, so appending it afterwards keeps the digest
            // valid.
            var reference = new System.Security.Cryptography.Xml.Reference("");
            reference.AddTransform(new System.Security.Cryptography.Xml.XmlDsigEnvelopedSignatureTransform());
            signed.AddReference(reference);
            signed.ComputeSignature();
            doc.DocumentElement.AppendChild(signed.GetXml());
        }
        // The file is written outside the licences folder, like a file received from elsewhere.
        string path = Path.Combine(Programs.Temp("received"), "license.xml");
        doc.Save(path);
        return path;
    }

    [Fact]
    public void TheServersRefusalsReachTheResult()
    {
        AssertCodes(processes.HandleActivation(Token), LicenseProcessType.Activation, 1, 101);
        // With an empty token the refusal carries sub-code 102, not the 101 that the full token
        // gets.
        AssertCodes(processes.HandleSilentActivation(""), LicenseProcessType.SilentActivation, 1, 102);
        AssertCodes(processes.HandleReactivation(Token), LicenseProcessType.ReActivation, 1, 101);
        AssertCodes(processes.HandleCancellation(Token), LicenseProcessType.Cancellation, 1, 101);
        AssertCodes(processes.HandleUpdateLicenses(new[] { "PRON" }), LicenseProcessType.UpdateLicenses, 2, 201);
        // With no valid installation there is nothing to bind, and the server is not asked.
        AssertCodes(processes.HandleBinding(Token, "mid", new[] { "PRON" }), LicenseProcessType.Binding, 0, 0, ok: true);
    }

    [Fact]
    public void AStoppedServerGives500()
    {
        // Stopping the server before any call makes the request fail with 5/500, and
        // CheckConnection then reports false.
        server.Dispose();
        AssertCodes(processes.HandleActivation(Token), LicenseProcessType.Activation, 5, 500);
        Assert.False(new ServiceHelper(config).CheckConnection());
    }

    [Fact]
    public void ValidationDropsInstallationsWhoseLicenceIsNotTheProducts()
    {
        // The first validation runs before any installation is added and must succeed.
        ValidationResult first = processes.HandleGenericValidation();
        Assert.True(first.Result);
        // Installation 7 points at a licence signed with a foreign key and installation 8 at a
        // file that does not exist. The next validation must drop both and report no licences.
        installations.AddOrUpdate(new Installation(7, ForeignLicense()));
        installations.AddOrUpdate(new Installation(8, Path.Combine(config.LicensesFolder, "missing.xml")));

        ValidationResult result = processes.HandleGenericValidation();

        Assert.True(result.Result);
        Assert.Empty(result.Licenses);
        Assert.Empty(installations.GetAll());
    }

    [Fact]
    public void ReceivedLicenceFilesAreChecked()
    {
        string license = ForeignLicense();
        var id = "12";
        // The id callback reads the captured variable, so assigning id later changes what the next
        // Start receives.
        OfflineFlowData ofd = Flow(LicenseProcessType.ReActivation, null, license, () => id);
        ValidationResult result = null;
        ofd.Finished = r => result = r;

        // The received file still carries the foreign signature here, which gives 5/515.
        new ReactivationLicenseProcess(new ReactivationRequestProcess()).Start(ofd);
        AssertCodes(result, LicenseProcessType.ReActivation, 5, 515);

        // Overwriting the file with unclosed XML makes it unparseable, which gives 514 on the
        // activation path.
        File.WriteAllText(license, "<license>");
        new ActivationLicenseProcess(new RequestProcess()).Start(ofd);
        AssertCodes(result, LicenseProcessType.Activation, 5, 514);

        // A non-numeric installation id gives 513. After all three refusals, no installation has
        // been recorded.
        id = "twelve";
        new ActivationLicenseProcess(new RequestProcess()).Start(ofd);
        AssertCodes(result, LicenseProcessType.Activation, 5, 513);
        Assert.Empty(installations.GetAll());
    }

    [Fact]
    public void OfflineRequestFileIsEncryptedInWholeRsaBlocks()
    {
        // No licence file is offered, since the licence chooser returns null, so the flow writes
        // this request file instead.
        string request = Path.Combine(Programs.Temp("request"), "request.xml");
        ValidationResult result = null;
        OfflineFlowData ofd = Flow(LicenseProcessType.Activation, request, null, null);
        ofd.Finished = r => result = r;

        // Without a licence file yet, the licence process hands over to its request process.
        new ActivationLicenseProcess(new RequestProcess()).Start(ofd);

        // 5/509 reports the written request; it is no failure.
        AssertCodes(result, LicenseProcessType.Activation, 5, 509, ok: true);
        long size = new FileInfo(request).Length;
        // 256 bytes is one block of a 2048-bit RSA key, so whole blocks give a positive multiple
        // of it. The absent SWID shows the content is not stored in clear.
        Assert.True(size > 0 && size % 256 == 0, "size " + size);
        Assert.DoesNotContain("PRON", File.ReadAllText(request));

        // With no request file chosen, the uninstall request ends with 5/510. The result keeps the
        // Activation type given in the flow data.
        ofd.ChooseRequestFile = () => null;
        new UninstallRequestProcess().Start(ofd);
        AssertCodes(result, LicenseProcessType.Activation, 5, 510);
    }

    [Fact]
    public void OfflineUninstallationRemovesTheProductsInstallations()
    {
        processes.HandleGenericValidation();
        string license = Path.Combine(config.LicensesFolder, "3.xml");
        File.WriteAllText(license, "<license/>");
        // A single installation, id 3, whose licence file lies in the licences folder. The
        // uninstall must delete both that file and the installations file.
        installations.SaveAll(new[] { new Installation(3, license) }.ToList());
        ValidationResult result = null;
        OfflineFlowData ofd = Flow(LicenseProcessType.Uninstallation, Path.Combine(Programs.Temp("request"), "uninstall.xml"), null, null);
        // AllInstallations is filled from the saved list, so the uninstall has the ids it must
        // remove.
        ofd.AllInstallations = installations.GetAllIds(installations.GetAll());
        ofd.Finished = r => result = r;

        new UninstallRequestProcess().Start(ofd);

        Assert.True(result.Result);
        Assert.False(File.Exists(license));
        Assert.False(File.Exists(server.Settings["InstallationsFile"]));
    }

    /// <summary>
    /// Builds the flow data shared by the offline tests. A null requestFile or licenseFile makes
    /// the matching chooser return null.
    /// </summary>
    OfflineFlowData Flow(LicenseProcessType type, string requestFile, string licenseFile, System.Func<string> installationId)
    {
        return new OfflineFlowData
        {
            ProcessHelper = processes,
            LicenseHelper = licenses,
            ProcessType = type,
            SWIDs = new[] { "PRON" },
            Token = Token,
            Mid = "mid",
            ChooseRequestFile = () => requestFile,
            ChooseLicenseFile = () => licenseFile,
            AskInstallationId = installationId,
        };
    }
}

/// <summary>
/// The tool's two message forms as the tool shows them: a click lands on the control on top at that point.
/// </summary>
public class MessageFormsTests
{
    /// <summary>
    /// Reads each button from its private instance field by name. It then checks that the button's
    /// centre lies inside the client area and that the child found at that point is the button
    /// itself, so no other control covers it.
    /// </summary>
    static void AssertClickable(Form form, params string[] buttons)
    {
        foreach (string name in buttons)
        {
            var button = (Button)form.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
            // Left and Top of a direct child are in the form's client coordinates, so the centre
            // can be tested directly. GetChildAtPoint looks only at direct children, so a button
            // nested in a container would fail the Same check.
            var middle = new System.Drawing.Point(button.Left + button.Width / 2, button.Top + button.Height / 2);
            Assert.True(form.ClientRectangle.Contains(middle), name + " lies outside the form");
            Assert.Same(button, form.GetChildAtPoint(middle));
        }
    }

    [Fact]
    public void EachButtonOfTheMessageFormsCanBeClicked()
    {
        using (var box = new Pridelio.ActivationTool.CustomMessageBox("message"))
        {
            AssertClickable(box, "okBtn");
        }
        using (var dialog = new Pridelio.ActivationTool.MessageDialog())
        {
            AssertClickable(dialog, "YesButton", "NoButton", "CancelButton");
        }
    }
}
