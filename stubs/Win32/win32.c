/*
 * Stand-in for the Windows host's user32.dll and kernel32.dll, which cannot be had here: a host with
 * no Windows messages and no console window. It holds exactly the functions Win32Api declares for those
 * two libraries; Lorvirix.dll.config sends both to this library (libwin32.so) when not on Windows.
 */
#define _GNU_SOURCE
#include <langinfo.h>
#include <locale.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/syscall.h>
#include <unistd.h>

/* user32 */

/* The hooks registered and not yet unhooked; none is ever called, as no Windows message flows here. */
struct hook
{
    intptr_t handle;
    struct hook *next;
};

static struct hook *hooks;
static intptr_t last_hook;
static pthread_mutex_t hooks_lock = PTHREAD_MUTEX_INITIALIZER;

void *SetWindowsHookEx(int type, void *procedure, void *module, uint32_t thread_id)
{
    struct hook *hook = malloc(sizeof *hook);
    if (hook == NULL)
        return NULL;

    pthread_mutex_lock(&hooks_lock);
    hook->handle = ++last_hook;
    hook->next = hooks;
    hooks = hook;
    pthread_mutex_unlock(&hooks_lock);
    return (void *)hook->handle;
}

/* Succeeds once for a handle SetWindowsHookEx gave; fails for any other. */
int UnhookWindowsHookEx(void *handle)
{
    int found = 0;

    pthread_mutex_lock(&hooks_lock);
    for (struct hook **link = &hooks; *link != NULL; link = &(*link)->next)
    {
        if ((*link)->handle == (intptr_t)handle)
        {
            struct hook *hook = *link;
            *link = hook->next;
            free(hook);
            found = 1;
            break;
        }
    }
    pthread_mutex_unlock(&hooks_lock);
    return found;
}

void *CallNextHookEx(void *hook, int code, void *w_param, void *l_param)
{
    return NULL;
}

/* No native window is known here, so a window can be neither measured nor moved. */
int GetWindowRect(void *window, void *rectangle)
{
    return 0;
}

int MoveWindow(void *window, int x, int y, int width, int height, int repaint)
{
    return 0;
}

void *SendMessage(void *window, uint32_t message, void *w_param, void *l_param)
{
    return NULL;
}

/* kernel32 */

uint32_t GetCurrentThreadId(void)
{
    return (uint32_t)syscall(SYS_gettid);
}

int AttachConsole(int process_id)
{
    return 0;
}

void *GetConsoleWindow(void)
{
    return NULL;
}

int FreeConsole(void)
{
    return 0;
}

/* The code page of the character set of this host's locale (LC_ALL, LC_CTYPE or LANG). */
static uint32_t GetLocaleCodePage(void)
{
    uint32_t code_page = 20127; /* US-ASCII, the C locale's */
    locale_t locale = newlocale(LC_CTYPE_MASK, "", (locale_t)0);

    if (locale != (locale_t)0)
    {
        const char *codeset = nl_langinfo_l(CODESET, locale);
        if (strcmp(codeset, "UTF-8") == 0)
            code_page = 65001;
        else if (strncmp(codeset, "ISO-8859-", 9) == 0)
            code_page = 28590 + atoi(codeset + 9);
        freelocale(locale);
    }
    return code_page;
}

uint32_t GetACP(void)
{
    return GetLocaleCodePage();
}

uint32_t GetOEMCP(void)
{
    return GetLocaleCodePage();
}
