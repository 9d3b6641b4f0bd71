/* Stand-in for the Windows system DLLs the programs call (user32, kernel32, psapi, shfolder):
 * the plain Linux equivalent where there is one, otherwise nothing, so the code runs. */
#include <fcntl.h>
#include <stdint.h>
#include <unistd.h>

/* user32: window dragging and the class drop shadow have no X11 equivalent here. */
int ReleaseCapture(void) { return 1; }
intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
int GetClassLong(intptr_t hwnd, int index) { return 0; }
int SetClassLong(intptr_t hwnd, int index, int value) { return 0; }

/* kernel32: a read/write open, as _lopen; -1 when the file can't be opened. */
intptr_t _lopen(const char *path, int mode) { return open(path, O_RDWR); }
int CloseHandle(intptr_t handle) { return close((int)handle) == 0; }

/* psapi: nothing to trim. */
int EmptyWorkingSet(intptr_t process) { return 1; }

/* shfolder: there is no all-users desktop; the folder stays empty and E_FAIL is answered. */
int SHGetFolderPath(intptr_t owner, int folder, intptr_t token, int flags, char *path)
{
    path[0] = 0;
    return (int)0x80004005;
}
