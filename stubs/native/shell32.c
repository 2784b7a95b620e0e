/* Stand-in for the Windows shell32 functions that AssociatedFileInfo and IconTools call through
   DllImport("shell32.dll"). Built into libshell32.so by build.sh. SHGetFileInfoW gives the type
   name Explorer shows for a type with no registered name ("<EXT> File", "File folder") and, for
   SHGFI_ICON, a generated blank page icon; ExtractIconA loads an image file (.ico, .png, .bmp)
   as icon 0. An icon handle is a libgdiplus bitmap, the form Mono's Icon.FromHandle takes;
   DestroyIcon (user32.c) frees it. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#include "utf.h"

typedef struct {
  void *hIcon;
  int32_t iIcon;
  uint32_t dwAttributes;
  wchar16 szDisplayName[260];
  wchar16 szTypeName[80];
} SHFILEINFOW;

#define SHGFI_SMALLICON 0x1
#define SHGFI_USEFILEATTRIBUTES 0x10
#define SHGFI_ICON 0x100
#define SHGFI_TYPENAME 0x400
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

/* Opens libgdiplus and starts it, as System.Drawing does, in case this call comes first. */
static void *gdiplus(const char *name)
{
  static void *lib;
  if (!lib && (lib = dlopen("libgdiplus.so.0", RTLD_LAZY))) {
    struct { uint32_t version; void *callback; int no_thread, no_codecs; } input = { 1, NULL, 0, 0 };
    uintptr_t token;
    int (*startup)(uintptr_t *, void *, void *) = dlsym(lib, "GdiplusStartup");
    if (startup) startup(&token, &input, NULL);
  }
  return lib ? dlsym(lib, name) : NULL;
}

/* Turns a GDI+ bitmap into an icon handle and frees the bitmap. */
static void *to_icon(void *bitmap)
{
  int (*create)(void *, void **) = gdiplus("GdipCreateHICONFromBitmap");
  int (*dispose)(void *) = gdiplus("GdipDisposeImage");
  void *icon = NULL;
  if (create(bitmap, &icon) != 0) icon = NULL;
  dispose(bitmap);
  return icon;
}

/* A size x size icon: a white page with a grey edge on a transparent ground. */
static void *page_icon(int size)
{
  int (*create)(int, int, int, int, void *, void **) = gdiplus("GdipCreateBitmapFromScan0");
  uint32_t pixels[32 * 32];
  int left = size / 8, right = size - 1 - size / 8;
  void *bitmap = NULL;
  if (!create) return NULL;
  for (int y = 0; y < size; y++)
    for (int x = 0; x < size; x++)
      pixels[y * size + x] = x < left || x > right ? 0
        : x == left || x == right || y == 0 || y == size - 1 ? 0xFF808080 : 0xFFFFFFFF;
  return create(size, size, size * 4, PIXEL_FORMAT_32BPP_ARGB, pixels, &bitmap) == 0 ? to_icon(bitmap) : NULL;
}

uintptr_t SHGetFileInfoW(const wchar16 *path, uint32_t attributes, SHFILEINFOW *info, uint32_t size, uint32_t flags)
{
  const wchar16 *ext = NULL;
  char *utf8;
  int folder, found;
  struct stat st;
  if (!path || !info) return 0;
  for (const wchar16 *p = path; *p; p++) {
    if (*p == '/' || *p == '\\') ext = NULL;
    else if (*p == '.') ext = p + 1;
  }
  if (flags & SHGFI_USEFILEATTRIBUTES) folder = (attributes & FILE_ATTRIBUTE_DIRECTORY) != 0;
  else {
    utf8 = to_utf8(path);
    found = stat(utf8, &st) == 0;
    free(utf8);
    if (!found) return 0;
    folder = S_ISDIR(st.st_mode);
  }
  *info = (SHFILEINFOW){ 0 };
  if (flags & SHGFI_TYPENAME) {
    const char *suffix = folder ? "File folder" : ext && *ext ? " File" : "File";
    int n = 0;
    if (!folder && ext)
      for (; ext[n] && n < 60; n++) info->szTypeName[n] = ext[n] >= 'a' && ext[n] <= 'z' ? ext[n] - 32 : ext[n];
    for (const char *s = suffix; *s; s++) info->szTypeName[n++] = *s;
  }
  if ((flags & SHGFI_ICON) && !(info->hIcon = page_icon(flags & SHGFI_SMALLICON ? 16 : 32))) return 0;
  return 1;
}

void *ExtractIconA(int instance, const char *file, int index)
{
  int (*load)(const wchar16 *, void **) = gdiplus("GdipCreateBitmapFromFile");
  wchar16 wide[1024];
  void *bitmap = NULL;
  if (!file || index != 0 || !load) return NULL;
  /* UTF-16 for libgdiplus. */
  to_utf16(file, strlen(file), wide, 1024);
  return load(wide, &bitmap) == 0 ? to_icon(bitmap) : NULL;
}

/* user32's DestroyIcon, mapped here by Norlarel.Integrations.dll.config so that the other user32
   calls keep Mono's own stub. */
int DestroyIcon(void *icon)
{
  int (*dispose)(void *) = gdiplus("GdipDisposeImage");
  return icon && dispose && dispose(icon) == 0;
}
