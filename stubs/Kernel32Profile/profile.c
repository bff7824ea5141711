/* Stand-in for the two Windows kernel32 private-profile (INI file) functions that 101_TalbeLix calls
   through P/Invoke (CharSet.Unicode), which Linux lacks: WritePrivateProfileStringW and
   GetPrivateProfileStringW, as named by their callers. Mono maps "kernel32" to this library
   (dllmap in TalbeLix.exe.config). Strings arrive as UTF-16; the file is written as UTF-8 text
   "[section]" / "key=value" lines; sections and keys match without regard to case, as on Windows. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>

static char *to_utf8(const uint16_t *s)
{
    size_t n = 0, i, o = 0;
    if (!s) return NULL;
    while (s[n]) n++;
    char *r = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) { c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00); }
        if (c < 0x80) r[o++] = c;
        else if (c < 0x800) { r[o++] = 0xC0 | (c >> 6); r[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { r[o++] = 0xE0 | (c >> 12); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
        else { r = realloc(r, n * 3 + 2 + o); r[o++] = 0xF0 | (c >> 18); r[o++] = 0x80 | ((c >> 12) & 0x3F); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
    }
    r[o] = 0;
    return r;
}

/* Copies UTF-8 text into a UTF-16 buffer of size units, always terminated; returns the units copied. */
static int from_utf8(const char *s, uint16_t *out, int size)
{
    int o = 0;
    const unsigned char *p = (const unsigned char *)s;
    if (size <= 0) return 0;
    while (*p && o < size - 1) {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = ((c & 7) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
        else if (c >= 0xE0) { c = ((c & 0xF) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0) { c = ((c & 0x1F) << 6) | (p[0] & 0x3F); p += 1; }
        if (c >= 0x10000) {
            if (o + 2 > size - 1) break;
            c -= 0x10000; out[o++] = 0xD800 + (c >> 10); out[o++] = 0xDC00 + (c & 0x3FF);
        } else out[o++] = c;
    }
    out[o] = 0;
    return o;
}

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

/* Reads the file into lines; returns the count (0 when the file is missing). */
static int read_lines(const char *path, char ***lines)
{
    FILE *f = fopen(path, "r");
    char buf[4096];
    int n = 0, cap = 16;
    *lines = malloc(cap * sizeof(char *));
    if (!f) return 0;
    while (fgets(buf, sizeof buf, f)) {
        if (n == cap) *lines = realloc(*lines, (cap *= 2) * sizeof(char *));
        (*lines)[n++] = strdup(trim(buf));
    }
    fclose(f);
    return n;
}

static int is_section(const char *line, const char *section)
{
    size_t l = strlen(section);
    return line[0] == '[' && strncasecmp(line + 1, section, l) == 0 && line[l + 1] == ']';
}

/* Index of the key's line inside the section starting at line start+1, or -1; *end gets the
   index after the section's last line. */
static int find_key(char **lines, int n, int start, const char *key, int *end)
{
    int i, found = -1;
    size_t l = strlen(key);
    for (i = start + 1; i < n && lines[i][0] != '['; i++) {
        char *eq = strchr(lines[i], '=');
        if (found < 0 && eq) {
            char tmp[4096];
            snprintf(tmp, sizeof tmp, "%.*s", (int)(eq - lines[i]), lines[i]);
            if (strlen(trim(tmp)) == l && strcasecmp(trim(tmp), key) == 0) found = i;
        }
    }
    *end = i;
    return found;
}

int64_t WritePrivateProfileString(const uint16_t *section, const uint16_t *key, const uint16_t *value, const uint16_t *file)
{
    char *s = to_utf8(section), *k = to_utf8(key), *v = to_utf8(value), *p = to_utf8(file), **lines;
    int n = read_lines(p, &lines), i, start = -1, end, at, ok = 0;
    FILE *f;
    char entry[8192];
    for (i = 0; i < n; i++) if (is_section(lines[i], s)) { start = i; break; }
    snprintf(entry, sizeof entry, "%s=%s", k, v ? v : "");
    if ((f = fopen(p, "w")) != NULL) {
        if (start < 0) {
            for (i = 0; i < n; i++) fprintf(f, "%s\n", lines[i]);
            fprintf(f, "[%s]\n%s\n", s, entry);
        } else {
            at = find_key(lines, n, start, k, &end);
            for (i = 0; i < n; i++) {
                if (i == at) { fprintf(f, "%s\n", entry); continue; }
                if (at < 0 && i == end) fprintf(f, "%s\n", entry);
                fprintf(f, "%s\n", lines[i]);
            }
            if (at < 0 && end == n) fprintf(f, "%s\n", entry);
        }
        ok = fclose(f) == 0;
    }
    for (i = 0; i < n; i++) free(lines[i]);
    free(lines); free(s); free(k); free(v); free(p);
    return ok;
}

int GetPrivateProfileString(const uint16_t *section, const uint16_t *key, const uint16_t *def, uint16_t *ret, int size, const uint16_t *file)
{
    char *s = to_utf8(section), *k = to_utf8(key), *d = to_utf8(def), *p = to_utf8(file), **lines;
    int n = read_lines(p, &lines), i, end, at, r;
    const char *value = d ? d : "";
    for (i = 0; i < n; i++) {
        if (is_section(lines[i], s)) {
            at = find_key(lines, n, i, k, &end);
            if (at >= 0) value = trim(strchr(lines[at], '=') + 1);
            break;
        }
    }
    r = from_utf8(value, ret, size);
    for (i = 0; i < n; i++) free(lines[i]);
    free(lines); free(s); free(k); free(d); free(p);
    return r;
}
