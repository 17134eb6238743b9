/* Stands in for the Windows desktop's user32 library: a desktop holding one window, the game's,
   whose title FindWindow matches, SetWindowText changes and GetWindowText reads back.
   The engine titles that window with the product's name, which this stand-in does not hold, so the
   window starts untitled and, while its title is empty, FindWindow finds it by any name. */
#include <stddef.h>
#include <string.h>

#define GAME_WINDOW ((void *)1)

static char title[256];

/* The game's window when windowName is NULL, the window is untitled or windowName is its title;
   else NULL. The class is ignored. */
void *FindWindow(const char *className, const char *windowName)
{
	(void)className;
	if (windowName == NULL || title[0] == '\0' || strcmp(windowName, title) == 0)
		return GAME_WINDOW;
	return NULL;
}

/* Retitles the game's window (cut to the buffer's size); any other handle: nothing, returns 0. */
int SetWindowText(void *hwnd, const char *text)
{
	if (hwnd != GAME_WINDOW)
		return 0;
	if (text == NULL)
		text = "";
	strncpy(title, text, sizeof title - 1);
	title[sizeof title - 1] = '\0';
	return 1;
}

/* Copies the title into buf (at most max - 1 bytes and a NUL) and returns the bytes copied. */
int GetWindowText(void *hwnd, char *buf, int max)
{
	if (hwnd != GAME_WINDOW || buf == NULL || max <= 0)
		return 0;
	size_t n = strlen(title);
	if (n > (size_t)max - 1)
		n = (size_t)max - 1;
	memcpy(buf, title, n);
	buf[n] = '\0';
	return (int)n;
}
