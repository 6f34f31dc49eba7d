using System.Threading;

public static partial class TradingApi
{
	private sealed partial class TaskRunner
	{
		/// <summary>
		/// Sends the call at once on a thread of its own, outside the queue, and completes it
		/// there with the reply.
		/// </summary>
		public void Run()
		{
			Thread thread = new Thread(Execute);
			thread.IsBackground = true;
			thread.Start();
		}

		private void Execute()
		{
			call.Complete(InvokeApi(call.GetFunctionName(), call.GetParameter()));
		}
	}

	private sealed partial class PendingCall
	{
		/// <summary>
		/// Hands the reply to the callback together with the call's function, parameter and state.
		/// </summary>
		public void Complete(LoginResponse response)
		{
			callback(function, parameter, state, response);
		}

		public string GetFunctionName()
		{
			return function;
		}

		public string GetParameter()
		{
			return parameter;
		}
	}
}
