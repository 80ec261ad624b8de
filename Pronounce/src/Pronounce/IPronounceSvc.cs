/*
 * Declares a session-based duplex contract: clients subscribe, unsubscribe and send string
 * requests, and the service pushes events back through the callback.
 */
using System.ServiceModel;

namespace Pronounce
{
	public interface IPronounceCallback
	{
		/// <summary>
		/// Because the call is one-way, the service does not wait for the client to handle the
		/// event.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void OnEvent(string args);
	}

	[ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IPronounceCallback))]
	internal interface IPronounceSvc
	{
		[OperationContract]
		void SubscribeToEvents();

		[OperationContract]
		void UnsubscribeToEvents();

		[OperationContract]
		string ProcessRequest(string request);
	}
}
