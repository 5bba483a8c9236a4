/*
 * Forwards start-up and shutdown calls to the native "aio" library through P/Invoke wrappers.
 */
using System.Runtime.InteropServices;

namespace Garvetra.Aio
{
	// aioSystem
	public class aioSystem
	{
        /// <summary>
        /// Both imports read this name, so the library is named in one place.
        /// </summary>
        private const string dllName = "aio";

		[DllImport(dllName)]
		public extern static void aioSystem_Initialize();
		[DllImport(dllName)]
		public extern static void aioSystem_Finalize();

		public static void SystemInitialize()
		{
			aioSystem_Initialize ();
		}

		public static void SystemFinalize()
		{
			aioSystem_Finalize ();
		}
	}
}
