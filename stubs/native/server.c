/* Stand-in for the game server's program, saved as "MTA Server.exe" in the sample server folder:
   it writes a start line into mods/deathmatch/logs/server.log beside itself and runs until it is
   killed. */
#include <libgen.h>
#include <stdio.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

int main(void)
{
    char exe[4096] = { 0 }, log[4200];
    if (readlink("/proc/self/exe", exe, sizeof(exe) - 1) < 0)
        return 1;
    snprintf(log, sizeof(log), "%s/mods/deathmatch/logs/server.log", dirname(exe));
    FILE *file = fopen(log, "a");
    if (file == NULL)
        return 1;
    time_t now = time(NULL);
    fprintf(file, "[%.19s] Server started\n", ctime(&now));
    fclose(file);
    for (;;)
        pause();
}
