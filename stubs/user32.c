/* Stand-in for the window functions of user32.dll that InputStorage calls: the game has one
   window, and moving it prints what was asked for. */
#include <stdio.h>

void *FindWindow(const char *className, const char *windowName)
{
	return (void *)1;
}

int SetWindowPos(void *hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags)
{
	printf("SetWindowPos: position %d,%d size %dx%d flags %d\n", x, y, cx, cy, wFlags);
	fflush(stdout);
	return 1;
}
