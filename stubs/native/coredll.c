/*
 * Stand-in for the phone's power API (coredll.dll). The desktop cannot change the phone's power
 * state, so SetSystemPowerState prints the requested state and flags on stderr and succeeds.
 * Mono finds it as libCoreDLL.so for [DllImport("CoreDLL")].
 */
#include <stdio.h>
#include <stdint.h>

int32_t SetSystemPowerState(const char *stateName, uint32_t powerState, uint32_t flags)
{
    fprintf(stderr, "SetSystemPowerState(%s, state=0x%08X, flags=0x%08X)\n",
            stateName ? stateName : "null", powerState, flags);
    fflush(stderr);
    return 0;
}
