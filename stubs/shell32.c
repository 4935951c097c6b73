/* Stand-in for shell32.dll's SHGetFolderPath, the one Windows function that every settings file
 * of the program goes through, so that those rules run under Mono on Linux (built by .ci/run as
 * libshell32.so). It answers the folder named by DC_COMMON_DOCUMENTS, else the home folder. */
#include <stdlib.h>
#include <string.h>

int SHGetFolderPath(void *hwndOwner, int nFolder, void *hToken, int dwFlags, char *pszPath)
{
    const char *folder = getenv("DC_COMMON_DOCUMENTS");
    if (folder == NULL)
        folder = getenv("HOME");
    if (folder == NULL)
        return 1;
    strncpy(pszPath, folder, 259);
    pszPath[259] = '\0';
    return 0;
}
