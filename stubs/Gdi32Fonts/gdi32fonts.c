/* Stand-in for gdi32's AddFontResourceW (Windows font API), which Mono lacks: 117 InstallerAddBarlowFont
   calls it on the font file it copied into the user's fonts folder. On Linux fontconfig picks up a file in
   that folder by itself, so this only answers as Windows does: the number of fonts added, 1 when the file
   is there, 0 when it is not. Built beside InstallerAddBarlowFont.exe as libgdi32fonts.so; the exe's
   .config maps gdi32's AddFontResource to it. */
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>

int AddFontResource(const unsigned short *fileName)
{
    char path[4096];
    size_t n = 0;
    if (fileName == NULL)
        return 0;
    /* UTF-16 to UTF-8; the path is the one .NET built, '\\' made '/' as MONO_IOMAP does. */
    for (; *fileName && n < sizeof(path) - 4; fileName++) {
        unsigned int c = *fileName;
        if (c == '\\') c = '/';
        if (c < 0x80) path[n++] = (char)c;
        else if (c < 0x800) { path[n++] = (char)(0xC0 | (c >> 6)); path[n++] = (char)(0x80 | (c & 0x3F)); }
        else { path[n++] = (char)(0xE0 | (c >> 12)); path[n++] = (char)(0x80 | ((c >> 6) & 0x3F)); path[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    path[n] = 0;
    return access(path, R_OK) == 0 ? 1 : 0;
}
