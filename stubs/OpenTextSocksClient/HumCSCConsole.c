/* Stand-in for the OpenText SOCKS Client console, HumCSCConsole.exe (vendor-only, Windows), which 101_TalbeLix
   kills by process name and starts again from the client's InstallDir after it rewrites the client's settings
   file. Like the client (a windowed program) it stays running until it is killed, holding none of its
   starter's output streams. It is a native program named HumCSCConsole.exe,
   so that Mono's Process.GetProcessesByName("HumCSCConsole") finds it (a managed exe runs as "mono"). */
#include <stdio.h>
#include <unistd.h>
#include <fcntl.h>

int main(void)
{
    printf("HumCSCConsole stand-in running, pid %d\n", (int)getpid());
    fflush(stdout);
    int null = open("/dev/null", O_RDWR);
    dup2(null, 0); dup2(null, 1); dup2(null, 2);
    for (;;)
        pause();
}
