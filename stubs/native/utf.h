/* UTF-16 <-> UTF-8 conversion shared by the native stand-ins: Windows' wide-character calls
   pass UTF-16, the files and libraries here take UTF-8. */
#include <stdint.h>
#include <stdlib.h>

typedef uint16_t wchar16;

static char *to_utf8(const wchar16 *s)
{
  size_t n = 0, o = 0;
  char *r;
  if (!s) return NULL;
  while (s[n]) n++;
  r = malloc(n * 3 + 1);
  for (size_t i = 0; i < n; i++) {
    uint32_t c = s[i];
    if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
    if (c < 0x80) r[o++] = c;
    else if (c < 0x800) { r[o++] = 0xC0 | c >> 6; r[o++] = 0x80 | (c & 0x3F); }
    else if (c < 0x10000) { r[o++] = 0xE0 | c >> 12; r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
    else { r[o++] = 0xF0 | c >> 18; r[o++] = 0x80 | ((c >> 12) & 0x3F); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
  }
  r[o] = 0;
  return r;
}

/* Copies UTF-8 text into a UTF-16 buffer of size characters, truncating; returns characters copied. */
static int to_utf16(const char *s, size_t len, wchar16 *buf, int size)
{
  int o = 0;
  const unsigned char *p = (const unsigned char *)s, *e = p + len;
  if (size <= 0) return 0;
  while (p < e && o < size - 1) {
    uint32_t c = *p++;
    if (c >= 0xF0) { c = (c & 7) << 18; c |= (*p++ & 0x3F) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
    else if (c >= 0xE0) { c = (c & 15) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
    else if (c >= 0xC0) { c = (c & 31) << 6; c |= *p++ & 0x3F; }
    if (c >= 0x10000) {
      if (o + 2 > size - 1) break;
      c -= 0x10000; buf[o++] = 0xD800 + (c >> 10); buf[o++] = 0xDC00 + (c & 0x3FF);
    } else buf[o++] = c;
  }
  buf[o] = 0;
  return o;
}
