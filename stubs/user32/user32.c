/* Stand-in for Windows' user32.dll: the three calls ToolUI declares, for Mono on Linux.
   There is no native host window here, so GetParent answers 0 and nothing is sent. */
#include <stdint.h>

int SetForegroundWindow(intptr_t hWnd) { return hWnd != 0; }

intptr_t GetParent(intptr_t hWnd) { (void)hWnd; return 0; }

intptr_t SendMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
	(void)hWnd; (void)msg; (void)wParam; (void)lParam;
	return 0;
}
