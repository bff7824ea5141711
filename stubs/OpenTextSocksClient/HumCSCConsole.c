/* Stand-in for the OpenText SOCKS Client console, HumCSCConsole.exe (vendor-only, Windows), which 101_TalbeLix
   kills by process name and starts again from the client's InstallDir after it rewrites the client's settings
   file. Like the client it stays running until it is killed. It is a native program named HumCSCConsole.exe,
   so that Mono's Process.GetProcessesByName("HumCSCConsole") finds it (a managed exe runs as "mono"). */
#include <stdio.h>
#include <unistd.h>

int main(void)
{
    printf("HumCSCConsole stand-in running, pid %d\n", (int)getpid());
    fflush(stdout);
    for (;;)
        pause();
}
