/* Stand-in for Windows sign-in (advapi32 LogonUserW and the token calls that read the signed-in account), which
   Linux lacks; used by the web UI's Login.aspx (022_TormeVan, WinLogon) through P/Invoke, CharSet.Unicode.
   Mono maps "advapi32.dll" (and kernel32's CloseHandle/LocalFree) to this library with a dllmap in
   TormeVan.dll.config. Instead of a domain it checks a user list: the file named by SELRIFEN_LOGON_USERS, one
   account a line, "DOMAIN\user:password:SID", optionally ":DOMAIN\group,..." the groups it is a member of (# starts
   a comment); a line with no password is a group, which can't sign in (the directory stand-in,
   stubs/System.DirectoryServices, reads the same list). A user given as "user", "DOMAIN\user" or
   "user@DOMAIN" matches the line's DOMAIN\user (case-insensitive). On success the token is a handle to the
   account; GetTokenInformation(TokenUser), ConvertSidToStringSidW and LookupAccountSidW read its SID and name as
   Windows does. On failure LogonUserW returns FALSE with last error 1326 (ERROR_LOGON_FAILURE). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <errno.h>

#define ERROR_LOGON_FAILURE 1326
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_HANDLE 6
#define TOKEN_MAGIC 0x534c5446u

typedef struct { uint32_t magic; char account[512]; uint8_t sid[68]; uint32_t sidlen; } token_t;

static char *to_utf8(const uint16_t *s)
{
    size_t n = 0, i, o = 0;
    if (!s) return strdup("");
    while (s[n]) n++;
    char *r = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c < 0x80) r[o++] = c;
        else if (c < 0x800) { r[o++] = 0xC0 | (c >> 6); r[o++] = 0x80 | (c & 0x3F); }
        else { r[o++] = 0xE0 | (c >> 12); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
    }
    r[o] = 0;
    return r;
}

/* ASCII text into a UTF-16 buffer (names and SIDs here are ASCII). */
static void to_utf16(const char *s, uint16_t *d, size_t n)
{
    size_t i;
    for (i = 0; i < n; i++) d[i] = (unsigned char)s[i];
    d[n] = 0;
}

/* "S-1-5-21-a-b-c-rid" to its binary form; returns its length, 0 when malformed. */
static uint32_t parse_sid(const char *text, uint8_t *out)
{
    unsigned long long auth;
    char *end;
    int count = 0;
    if (strncasecmp(text, "S-1-", 4) != 0) return 0;
    auth = strtoull(text + 4, &end, 10);
    out[0] = 1;
    for (int i = 0; i < 6; i++) out[2 + i] = (uint8_t)(auth >> (8 * (5 - i)));
    while (*end == '-' && count < 15) {
        uint32_t v = (uint32_t)strtoul(end + 1, &end, 10);
        memcpy(out + 8 + 4 * count, &v, 4);
        count++;
    }
    if (*end != 0 && *end != '\n' && *end != '\r') return 0;
    out[1] = (uint8_t)count;
    return 8 + 4 * count;
}

static int account_matches(const char *account, const char *user, const char *domain)
{
    const char *slash = strchr(account, '\\');
    const char *name = slash ? slash + 1 : account;
    size_t dlen = slash ? (size_t)(slash - account) : 0;
    const char *at = strchr(user, '@');
    if (domain && *domain)
        return strcasecmp(name, user) == 0 && strlen(domain) == dlen && strncasecmp(account, domain, dlen) == 0;
    if (at)
        return (size_t)(at - user) == strlen(name) && strncasecmp(name, user, at - user) == 0
            && strlen(at + 1) >= dlen && strncasecmp(at + 1, account, dlen) == 0;
    return strcasecmp(name, user) == 0;
}

int LogonUserW(const uint16_t *user, const uint16_t *domain, const uint16_t *password, int type, int provider, void **token)
{
    const char *path = getenv("SELRIFEN_LOGON_USERS");
    char line[1024];
    int ok = 0;
    char *u = to_utf8(user), *d = to_utf8(domain), *p = to_utf8(password);
    FILE *f = path ? fopen(path, "r") : NULL;
    (void)type; (void)provider;
    if (token) *token = NULL;
    while (f && !ok && fgets(line, sizeof line, f)) {
        char *c1, *c2;
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '#' || !(c1 = strchr(line, ':')) || !(c2 = strchr(c1 + 1, ':'))) continue;
        *c1 = 0; *c2 = 0;
        if (strchr(c2 + 1, ':')) *strchr(c2 + 1, ':') = 0;
        if (account_matches(line, u, d) && c1[1] && strcmp(c1 + 1, p) == 0) {
            token_t *t = calloc(1, sizeof *t);
            t->magic = TOKEN_MAGIC;
            snprintf(t->account, sizeof t->account, "%s", line);
            t->sidlen = parse_sid(c2 + 1, t->sid);
            if (t->sidlen) { *token = t; ok = 1; } else free(t);
        }
    }
    if (f) fclose(f);
    free(u); free(d); free(p);
    if (!ok) errno = ERROR_LOGON_FAILURE;
    return ok;
}

int CloseHandle(void *handle)
{
    token_t *t = handle;
    if (!t || t->magic != TOKEN_MAGIC) { errno = ERROR_INVALID_HANDLE; return 0; }
    t->magic = 0;
    free(t);
    return 1;
}

void *LocalFree(void *mem)
{
    free(mem);
    return NULL;
}

/* TokenUser (1) only: TOKEN_USER { PSID Sid; DWORD Attributes; } followed by the SID. */
int GetTokenInformation(void *handle, int infoClass, void *buffer, uint32_t length, uint32_t *returned)
{
    token_t *t = handle;
    uint32_t need;
    if (!t || t->magic != TOKEN_MAGIC || infoClass != 1) { errno = ERROR_INVALID_HANDLE; return 0; }
    need = (uint32_t)(2 * sizeof(void *)) + t->sidlen;
    if (returned) *returned = need;
    if (!buffer || length < need) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    uint8_t *b = buffer;
    memset(b, 0, 2 * sizeof(void *));
    memcpy(b + 2 * sizeof(void *), t->sid, t->sidlen);
    *(void **)b = b + 2 * sizeof(void *);
    return 1;
}

int ConvertSidToStringSidW(const uint8_t *sid, uint16_t **text)
{
    char s[256];
    unsigned long long auth = 0;
    int o;
    if (!sid || !text || sid[0] != 1) { errno = 87; return 0; }
    for (int i = 0; i < 6; i++) auth = (auth << 8) | sid[2 + i];
    o = snprintf(s, sizeof s, "S-1-%llu", auth);
    for (int i = 0; i < sid[1]; i++) {
        uint32_t v;
        memcpy(&v, sid + 8 + 4 * i, 4);
        o += snprintf(s + o, sizeof s - o, "-%u", v);
    }
    *text = malloc((o + 1) * 2);
    to_utf16(s, *text, o);
    return 1;
}

/* Finds the listed account with this SID: name and domain into the caller's buffers (sizes in characters). */
int LookupAccountSidW(const uint16_t *system, const uint8_t *sid, uint16_t *name, uint32_t *nameLen,
                      uint16_t *domain, uint32_t *domainLen, int *use)
{
    const char *path = getenv("SELRIFEN_LOGON_USERS");
    char line[1024];
    uint8_t bin[68];
    int found = 0;
    FILE *f = path ? fopen(path, "r") : NULL;
    (void)system;
    while (f && !found && fgets(line, sizeof line, f)) {
        char *c1, *c2;
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '#' || !(c1 = strchr(line, ':')) || !(c2 = strchr(c1 + 1, ':'))) continue;
        *c1 = 0;
        if (strchr(c2 + 1, ':')) *strchr(c2 + 1, ':') = 0;
        uint32_t n = parse_sid(c2 + 1, bin);
        if (n && n == (uint32_t)(8 + 4 * sid[1]) && memcmp(bin, sid, n) == 0) found = 1;
    }
    if (f) fclose(f);
    if (!found) { errno = 1332; return 0; } /* ERROR_NONE_MAPPED */
    char *slash = strchr(line, '\\');
    const char *nm = slash ? slash + 1 : line;
    size_t dl = slash ? (size_t)(slash - line) : 0, nl = strlen(nm);
    if (*nameLen <= nl || *domainLen <= dl) {
        *nameLen = nl + 1; *domainLen = dl + 1;
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    to_utf16(nm, name, nl);
    if (slash) *slash = 0;
    to_utf16(line, domain, dl);
    *nameLen = nl; *domainLen = dl;
    if (use) *use = 1; /* SidTypeUser */
    return 1;
}
