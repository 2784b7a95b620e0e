/* Stand-in for the Windows kernel32 INI profile functions that first-commit code calls through
   DllImport("kernel32", CharSet = CharSet.Unicode). Built into libkernel32.so by build.sh.
   Strings arrive as UTF-16; the INI file is kept as UTF-8 text ("[section]" and "key=value"
   lines, names compared case-insensitively). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include "utf.h"

static char *read_file(const char *path)
{
  FILE *f = fopen(path, "rb");
  long n;
  char *r;
  if (!f) return calloc(1, 1);
  fseek(f, 0, SEEK_END); n = ftell(f); fseek(f, 0, SEEK_SET);
  r = malloc(n + 1);
  n = fread(r, 1, n, f);
  r[n] = 0;
  fclose(f);
  return r;
}

/* Trims the text [*b, *e) in place. */
static void trim(const char **b, const char **e)
{
  while (*b < *e && isspace((unsigned char)**b)) (*b)++;
  while (*e > *b && isspace((unsigned char)(*e)[-1])) (*e)--;
}

static int same(const char *b, const char *e, const char *name)
{
  return (size_t)(e - b) == strlen(name) && strncasecmp(b, name, e - b) == 0;
}

/* Finds key in section. Returns 1 and the value's span when found. *insert is where a new line for
   the key goes (end of the section, or NULL when the section is missing). */
static int find(const char *text, const char *section, const char *key,
                const char **vb, const char **ve, const char **lb, const char **le, const char **insert)
{
  int in = 0;
  const char *p = text;
  *insert = NULL;
  while (*p) {
    const char *end = strchr(p, '\n'), *b = p, *e;
    if (!end) end = p + strlen(p);
    e = end;
    trim(&b, &e);
    if (b < e && *b == '[') {
      const char *nb = b + 1, *ne = e;
      if (ne > nb && ne[-1] == ']') ne--;
      trim(&nb, &ne);
      in = same(nb, ne, section);
    } else if (in) {
      const char *eq = memchr(b, '=', e - b);
      if (eq) {
        const char *kb = b, *ke = eq;
        trim(&kb, &ke);
        if (same(kb, ke, key)) {
          *vb = eq + 1; *ve = e; trim(vb, ve);
          *lb = p; *le = *end ? end + 1 : end;
          return 1;
        }
      }
      if (b < e) *insert = *end ? end + 1 : end;
    }
    if (in && !*insert) *insert = *end ? end + 1 : end;
    p = *end ? end + 1 : end;
  }
  return 0;
}

int GetPrivateProfileString(const wchar16 *section, const wchar16 *key, const wchar16 *def,
                            wchar16 *buf, int size, const wchar16 *file)
{
  char *s = to_utf8(section), *k = to_utf8(key), *d = to_utf8(def ? def : (const wchar16 *)u""), *f = to_utf8(file);
  char *text = read_file(f);
  const char *vb, *ve, *lb, *le, *ins;
  int n = find(text, s, k, &vb, &ve, &lb, &le, &ins)
          ? to_utf16(vb, ve - vb, buf, size) : to_utf16(d, strlen(d), buf, size);
  free(s); free(k); free(d); free(f); free(text);
  return n;
}

int WritePrivateProfileString(const wchar16 *section, const wchar16 *key, const wchar16 *value, const wchar16 *file)
{
  char *s = to_utf8(section), *k = to_utf8(key), *v = to_utf8(value), *f = to_utf8(file);
  char *text = read_file(f);
  const char *vb, *ve, *lb, *le, *ins;
  FILE *out = NULL;
  if (s && k && v && (out = fopen(f, "wb"))) {
    size_t len = strlen(text);
    if (find(text, s, k, &vb, &ve, &lb, &le, &ins)) {
      fwrite(text, 1, lb - text, out);
      fprintf(out, "%s=%s\n", k, v);
      fputs(le, out);
    } else if (ins) {
      fwrite(text, 1, ins - text, out);
      if (ins > text && ins[-1] != '\n') fputc('\n', out);
      fprintf(out, "%s=%s\n", k, v);
      fputs(ins, out);
    } else {
      fputs(text, out);
      if (len && text[len - 1] != '\n') fputc('\n', out);
      fprintf(out, "[%s]\n%s=%s\n", s, k, v);
    }
    fclose(out);
  }
  free(s); free(k); free(v); free(f); free(text);
  return out != NULL;
}
