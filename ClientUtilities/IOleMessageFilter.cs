/*
 * Declares the COM message filter interface by its fixed IID, so managed code can implement it and
 * decide how incoming, rejected and pending COM calls are handled.
 */
using System;



using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000016-0000-0000-C000-000000000046"), ComConversionLoss]

internal interface IOleMessageFilter
{
	/// <summary>
	/// PreserveSig hands the int result straight back to COM instead of turning it into an
	/// exception.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig)]

	int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo);

	[MethodImpl(MethodImplOptions.PreserveSig)]
	int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType);

	[MethodImpl(MethodImplOptions.PreserveSig)]

	int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType);

}
