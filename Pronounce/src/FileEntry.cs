using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Discovery;
using System.ServiceModel;
using System.ComponentModel;
using System.Windows;
using System.Management;
using System.Diagnostics;
using Pronounce;
using System.Threading;

public enum TransportKind { net_tcp, net_pipe, };

[CallbackBehavior(UseSynchronizationContext = false)]
internal sealed class FileEntry : IPronounceCallback
{
	private IPronounceSvc SvcProxy;
	private DuplexChannelFactory<IPronounceSvc> SvcFactory;
	private String SvcName;
	private TransportKind SvcType;

	public delegate void MessageHandler(object sender, string e);
	public delegate void TextHandler(String as_at);

	public string activeHost;
	public string hostMessage;
	public string userMessage;

	private Timer noptimer;

	private event MessageHandler PronounceSvcReceiveEvent;

	public void AddMessageHandler(MessageHandler phandler)
	{
		MessageHandler v = this.PronounceSvcReceiveEvent;
		MessageHandler a, b;
		do
		{
			a = v;
			b = (MessageHandler)Delegate.Combine(a, phandler);
			v = System.Threading.Interlocked.CompareExchange(ref PronounceSvcReceiveEvent, b, a);
		} while (v != a);
	}

	public void RemoveMessageHandler(MessageHandler phandler)
	{
		MessageHandler v = this.PronounceSvcReceiveEvent;
		MessageHandler a, b;
		do
		{
			a = v;
			b = a - phandler;
			v = System.Threading.Interlocked.CompareExchange(ref PronounceSvcReceiveEvent, b, a);
		} while (v != a);
	}

	public FileEntry()
	{
		ClientOpen("pronouncecmd", TransportKind.net_pipe);
	}

	public FileEntry(string pno_name)
	{
		if (pno_name != String.Empty) ClientOpen(pno_name, TransportKind.net_tcp);
	}

	public FileEntry(string pno_name, TransportKind pno_type)
	{
		if (pno_name == String.Empty) return;
		ClientOpen(pno_name, pno_type);
	}

	#region Decontructor
	~FileEntry()
	{ Shutdown(); }
	#endregion

	public void Shutdown()
	{
		if (noptimer != null) noptimer.Dispose();

		if (SvcProxy != null && ((IContextChannel)SvcProxy).State == CommunicationState.Opened)
		{
			try
			{
				SvcProxy.UnsubscribeToEvents();
				((IContextChannel)SvcProxy).Close(new TimeSpan(0, 0, 1));
			}
			catch { }
		}
		// Releases the factory and any channel of it still open or faulted.
		if (SvcFactory != null) SvcFactory.Abort();
	}

	private void ClientOpen(string pno_name, TransportKind pno_type)	
	{
		SvcName = pno_name;
		SvcType = pno_type;

		// Create the background worker thread
		BackgroundWorker bgWorker = new BackgroundWorker();
		bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);

		// Launch it
		bgWorker.RunWorkerAsync();
	}

	private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
	{
		try
		{
			OpenChannel(SvcName, SvcType);
		} catch (Exception)
		{
			// Mono's net.tcp CreateChannel connects at once, so an unreachable host fails here.
			PronounceSvcReceiveEvent?.Invoke(this, CommandHelper.FormatCommand(cmd.status, status.errchannelnotopen));
		}
	}

	private void OpenChannel(string pno_name, TransportKind pno_type)
	{
		Stopwatch watch = new Stopwatch();
		watch.Start();

		activeHost = pno_name;

		Binding RemoteBinding;
		EndpointAddress RemoteAddress;

		switch (pno_type)
		{
			case TransportKind.net_tcp:
				RemoteBinding = new NetTcpBinding(SecurityMode.None);
				RemoteAddress = new EndpointAddress(new Uri("net.tcp://" + pno_name + "/pronouncesvc/"), EndpointIdentity.CreateSpnIdentity("host/" + Environment.MachineName));
				break;
			case TransportKind.net_pipe:
				RemoteBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
				RemoteAddress = new EndpointAddress(new Uri("net.pipe://" + pno_name + "/pronouncesvc/"), EndpointIdentity.CreateSpnIdentity("host/" + Environment.MachineName));
				break;
			default:
				Console.WriteLine("Unknown svc_type" + pno_type.ToString());
				return;
		}

		Console.WriteLine("Address created: " + watch.ElapsedMilliseconds.ToString());

		SvcFactory = new DuplexChannelFactory<IPronounceSvc>(this, RemoteBinding, RemoteAddress);
		SvcProxy = SvcFactory.CreateChannel();
		((IContextChannel)SvcProxy).OperationTimeout = new TimeSpan(0, 0, 3);

		Console.WriteLine("Channel created: " + watch.ElapsedMilliseconds.ToString());

		BackgroundWorker bgw = new BackgroundWorker();
		bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
		bgw.RunWorkerAsync();

		Console.WriteLine("Thread ran: " + watch.ElapsedMilliseconds.ToString());
		watch.Stop();

	}

	private void bgw_DoWork(object sender, DoWorkEventArgs e)
	{
		try
		{
			SvcProxy.SubscribeToEvents();

			noptimer = new Timer(new TimerCallback(noptimer_callback));
			noptimer.Change(60000, 60000);

			Console.WriteLine("Channel opened: " + ((IContextChannel)SvcProxy).RemoteAddress);

		} catch(Exception ex)
		{
			Console.WriteLine("Failed to open suspected machine " + SvcName + ": " + ex.Message);
			((IContextChannel)SvcProxy).Abort();
			PronounceSvcReceiveEvent?.Invoke(this, CommandHelper.FormatCommand(cmd.status, status.errchannelnotopen));
		}
	}

	private void noptimer_callback(Object stateInfo)
	{
		SendRequestAsync(CommandHelper.FormatCommand(cmd.nop, String.Empty));
	}

	public void OnEvent(string args)
	{
		Console.WriteLine("Event received: " + args);
		cmd lcd = CommandHelper.ParseCommand(args);
		string lpm = CommandHelper.ParseArguments(args);

		switch (lcd)
		{
			case cmd.user:
				userMessage = lpm;
				break;
			case cmd.host:
				hostMessage = lpm;
				break;
		}

		BackgroundWorker bgw = new BackgroundWorker();
		bgw.DoWork += new DoWorkEventHandler(bgw2_DoWork);
		bgw.RunWorkerAsync(args);
	}

	private void bgw2_DoWork(object sender, DoWorkEventArgs e)
	{
		PronounceSvcReceiveEvent?.Invoke(this, e.Argument.ToString());  
	}

	#region Public methods
	public void SendRequestAsync(string args)
	{
		BackgroundWorker bgw = new BackgroundWorker();
		bgw.DoWork += new DoWorkEventHandler(bgw_asyncSendMessage);
		bgw.RunWorkerAsync(args);
	}

	private void bgw_asyncSendMessage(object sender, DoWorkEventArgs e)
	{
		String message = e.Argument.ToString();
		try
		{
			if (((IContextChannel)SvcProxy).State == CommunicationState.Opened)
			{
				SvcProxy.ProcessRequest(message);
				return;
			}
		}
		catch (Exception)
		{
			PronounceSvcReceiveEvent?.Invoke(this, CommandHelper.FormatCommand(cmd.status, status.errsendfailed));
			return;
		}
		PronounceSvcReceiveEvent?.Invoke(this, CommandHelper.FormatCommand(cmd.status, status.errchannelnotopen));
	}

	public CommunicationState GetState()
	{
		// No channel yet (still opening, or no name given) counts as not opened.
		return SvcProxy == null ? CommunicationState.Created : ((IContextChannel)SvcProxy).State;
	}

	public string GetServerAddress()
	{
		return SvcName;
	}

	public void SetServerAddress(string name)
	{
		SvcName = name;
	}
	#endregion
}
