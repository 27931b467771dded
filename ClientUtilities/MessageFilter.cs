using System;

/// <summary>
/// The message filter of the calls into PowerPoint: a call the host rejects as busy is retried
/// until the timeout window has passed since the last resetTimeout. Long engine steps call
/// resetTimeout to open a new window.
/// </summary>
internal class MessageFilter : IOleMessageFilter
{
	private const int TIMEOUT_MS = 10000;
	private static DateTime _windowStart = DateTime.Now;

	public static void resetTimeout()
	{
		_windowStart = DateTime.Now;
	}

	// SERVERCALL_ISHANDLED
	public int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo)
	{
		return 0;
	}

	// 99: retry at once; -1: cancel the call once the window is over.
	public int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
	{
		return (DateTime.Now - _windowStart).TotalMilliseconds < TIMEOUT_MS ? 99 : -1;
	}

	// PENDINGMSG_WAITDEFPROCESS
	public int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
	{
		return 2;
	}
}
