/*
 * Stand-in for the logger (the native library acc), which does not exist on these machines.
 * acSystem_Initialize opens the log and acSystem_Finalize closes it; while the log is open each
 * report is written to stderr as one line with its level, section and message.
 */
#include <stdio.h>

static int g_bOpen = 0;

void acSystem_Initialize(void)
{
	g_bOpen = 1;
}

void acSystem_Finalize(void)
{
	g_bOpen = 0;
}

/* i_Level numbers follow acSystem.AC_LOG_LEVEL: 1 is FATAL up to 4, MISC. */
void acLogger_Report(unsigned int i_Level, const char* i_szSect, const char* i_szMsg)
{
	static const char* const s_aszLevel[] = { "?", "FATAL", "WARN", "INFO", "MISC" };

	if (g_bOpen)
	{
		fprintf(stderr, "%s [%s] %s\n", s_aszLevel[i_Level <= 4 ? i_Level : 0], i_szSect, i_szMsg);
	}
}
