/* Plain stand-in for the GameKit native plug-in (a device's peer-to-peer service): no network.
 * It gives GKExtension's nine native functions; BroadcastData prints the code it is given,
 * DisplayName returns the peer id and AvailablePeers an empty list. The host loads it for
 * DllImport("__Internal"). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

int nativeInitializeGKExtension(void *instance) { return 0; }

void nativeStartNetworking(int serverMode, int autoAction) {}

void nativeBroadcastData(const unsigned char *data, int length, int reliable)
{
	int code = 0;
	memcpy(&code, data, length < 4 ? length : 4);
	printf("GameKit sent %d\n", code);
	fflush(stdout);
}

void nativeAcceptConnection(const char *peerID) {}

void nativeDenyConnection(const char *peerID) {}

void nativeDisconnect(void) {}

char *nativeDisplayName(const char *peerID) { return strdup(peerID); }

void nativeConnectTo(const char *peerID) {}

char **nativeAvailablePeers(void)
{
	static char *none[] = { NULL };
	return none;
}
