/*
 * Forwards start-up, shutdown and log reports to the native "acc" library through P/Invoke, with
 * public static wrappers over its exported functions.
 */
using System.Runtime.InteropServices;

namespace Garvetra.Acc
{
	public class acSystem
	{
		public enum AC_LOG_LEVEL
		{
			AC_LOG_LEVEL_FATAL  = 1,                   //< fatal error level.
			AC_LOG_LEVEL_WARN   = 2,                   //< warning level.
			AC_LOG_LEVEL_INFO   = 3,                   //< information level.
			AC_LOG_LEVEL_MISC   = 4,                   //< misc message level.
		};

		[DllImport ("acc")]
		public extern static void acSystem_Initialize();
		[DllImport ("acc")]
		public extern static void acSystem_Finalize();
		[DllImport ("acc")]
		public extern static void acLogger_Report( uint i_Level, string i_szSect, string i_szMsg);
 
		public static void SystemInitialize()
		{
			acSystem_Initialize();
		}

		public static void SystemFinalize()
		{
			acSystem_Finalize();
		}

		public static void LogReport( AC_LOG_LEVEL i_Level, string i_szSect, string i_szMsg)
		{
			// The level is cast to the unsigned number the native call takes, so AC_LOG_LEVEL_WARN
			// arrives as 2 and AC_LOG_LEVEL_MISC as 4.
			acLogger_Report( (uint)i_Level, i_szSect, i_szMsg);
		}
	}

}
