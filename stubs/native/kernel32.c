/*
 * Stand-in for the two kernel32.dll calls the programs make, which have no counterpart here:
 *  - RegisterApplicationRestart (019 StorageService Program.Main): asks Windows' restart manager
 *    to restart the program after a crash or update. There is no restart manager, so nothing is
 *    registered; it answers S_OK (0) as the call did on Windows.
 *  - AllocConsole (021 TraceListener ConfigureConsole): gives the process a console. A process
 *    started here already has its terminal, so there is nothing to allocate; it answers TRUE.
 */
#include <stdint.h>

/* HRESULT RegisterApplicationRestart(PCWSTR pwzCommandline, DWORD dwFlags);
 * C#: [DllImport("kernel32.dll", CharSet = CharSet.Auto)] uint RegisterApplicationRestart(
 *         [MarshalAs(UnmanagedType.LPWStr)] string pwzCommandLine, RestartFlags dwFlags); */
uint32_t RegisterApplicationRestart(const uint16_t *pwzCommandline, uint32_t dwFlags)
{
    (void)pwzCommandline;
    (void)dwFlags;
    return 0; /* S_OK */
}

/* BOOL AllocConsole(void);  C#: [DllImport("kernel32")] bool AllocConsole();
 * The default bool marshalling is the 4-byte Win32 BOOL. */
int32_t AllocConsole(void)
{
    return 1;
}
