/*
 * Declares an internal attribute that stores the warning text passed when it is applied.
 */
using System;

namespace DeepSeaObfuscator
{
	internal sealed class Evaluation : Attribute
	{
		internal Evaluation(string warning)
		{
			Warning = warning;
		}
		internal readonly string Warning;
	}
}
