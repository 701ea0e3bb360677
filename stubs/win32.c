/* A stand-in for Windows: the kernel32 and user32 calls that Module declares (WideCharToMultiByte,
   FindFirstFileA, FindNextFileA, MessageBoxA), done with iconv, opendir/readdir and stdout. */
#include <dirent.h>
#include <fnmatch.h>
#include <iconv.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

typedef struct {
    unsigned attributes, times[6], sizeHigh, sizeLow, reserved[2];
    char name[260], alternateName[14];
} FindData;

typedef struct {
    DIR* dir;
    char path[4096], mask[260];
} Find;

int WideCharToMultiByte(unsigned codePage, unsigned flags, const unsigned short* text, int length, char* out,
                        int size, const char* defaultChar, int* usedDefault) {
    char to[32];
    snprintf(to, sizeof to, "CP%u//TRANSLIT", codePage);
    if (length < 0) for (length = 0; text[length++];) ;
    iconv_t cd = iconv_open(to, "UTF-16LE");
    char* in = (char*)text;
    size_t inLeft = length * 2, outLeft = size;
    size_t done = iconv(cd, &in, &inLeft, &out, &outLeft);
    iconv_close(cd);
    return done == (size_t)-1 ? 0 : size - (int)outLeft;
}

int FindNextFileA(Find* find, FindData* data) {
    struct dirent* entry;
    while (find->dir && (entry = readdir(find->dir))) {
        if (fnmatch(find->mask, entry->d_name, 0)) continue;
        char path[4400];
        struct stat st;
        snprintf(path, sizeof path, "%s/%s", find->path, entry->d_name);
        memset(data, 0, sizeof *data);
        if (!stat(path, &st)) {
            data->attributes = S_ISDIR(st.st_mode) ? 0x10 : 0x80;
            data->sizeHigh = (unsigned)((unsigned long long)st.st_size >> 32);
            data->sizeLow = (unsigned)st.st_size;
        }
        strncpy(data->name, entry->d_name, sizeof data->name - 1);
        return 1;
    }
    if (find->dir) closedir(find->dir);
    find->dir = NULL;
    return 0;
}

/* "*.*" matches every name, as on Windows; INVALID_HANDLE_VALUE (-1) when nothing matches. */
void* FindFirstFileA(const char* pattern, FindData* data) {
    Find* find = calloc(1, sizeof *find);
    const char* slash = strrchr(pattern, '/');
    if (!slash) slash = strrchr(pattern, '\\');
    const char* mask = slash ? slash + 1 : pattern;
    snprintf(find->path, sizeof find->path, "%.*s", slash ? (int)(slash - pattern) : 1, slash ? pattern : ".");
    snprintf(find->mask, sizeof find->mask, "%s", strcmp(mask, "*.*") ? mask : "*");
    find->dir = opendir(find->path);
    if (FindNextFileA(find, data)) return find;
    free(find);
    return (void*)-1;
}

/* Prints the caption and the text, and answers IDOK. */
int MessageBoxA(void* window, const char* text, const char* caption, unsigned type) {
    printf("%s\n%s\n", caption, text);
    fflush(stdout);
    return 1;
}
