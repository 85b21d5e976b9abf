/* Stand-in for the two ini functions of Windows kernel32 that BrabeLia.IniExternal imports
 * (GetPrivateProfileStringA / WritePrivateProfileStringA), for Mono on Linux. Strings arrive as
 * UTF-8 (Mono's Ansi marshalling); the managed side declares the return type as int (BOOL/DWORD). */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char **v; size_t n; } lines_t;

static void add_line(lines_t *l, const char *s, size_t len)
{
    l->v = realloc(l->v, (l->n + 1) * sizeof(char *));
    l->v[l->n] = malloc(len + 1);
    memcpy(l->v[l->n], s, len);
    l->v[l->n][len] = 0;
    l->n++;
}

/* reads the file into lines (without line ends); a missing file gives no lines */
static void read_lines(const char *path, lines_t *l)
{
    l->v = NULL; l->n = 0;
    FILE *f = fopen(path, "rb");
    if (!f) return;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *buf = malloc(size + 1);
    size = (long)fread(buf, 1, size, f);
    fclose(f);
    long start = 0;
    for (long i = 0; i <= size; i++) {
        if (i == size || buf[i] == '\n') {
            long end = i;
            if (end > start && buf[end - 1] == '\r') end--;
            if (i < size || end > start) add_line(l, buf + start, end - start);
            start = i + 1;
        }
    }
    free(buf);
}

static void free_lines(lines_t *l)
{
    for (size_t i = 0; i < l->n; i++) free(l->v[i]);
    free(l->v);
}

/* trims s in place and returns its start */
static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* if line is "[name]", copies the trimmed name into out and returns 1 */
static int section_name(const char *line, char *out, size_t outsz)
{
    const char *s = line;
    while (isspace((unsigned char)*s)) s++;
    if (*s != '[') return 0;
    const char *e = strchr(s, ']');
    if (!e) return 0;
    size_t len = (size_t)(e - s - 1);
    if (len >= outsz) len = outsz - 1;
    memcpy(out, s + 1, len);
    out[len] = 0;
    char *t = trim(out);
    memmove(out, t, strlen(t) + 1);
    return 1;
}

/* if line is "key=value" with the given key (case-insensitive), returns a pointer to the value */
static const char *key_value(const char *line, const char *key)
{
    const char *eq = strchr(line, '=');
    const char *s = line;
    if (!eq) return NULL;
    while (isspace((unsigned char)*s)) s++;
    const char *e = eq;
    while (e > s && isspace((unsigned char)e[-1])) e--;
    size_t klen = strlen(key);
    if ((size_t)(e - s) != klen || strncasecmp(s, key, klen) != 0) return NULL;
    return eq + 1;
}

/* finds the section: index of its header line, and the end (index after its last line) */
static long find_section(lines_t *l, const char *section, size_t *end)
{
    char name[1024];
    long start = -1;
    for (size_t i = 0; i < l->n; i++) {
        if (section_name(l->v[i], name, sizeof name)) {
            if (start >= 0) { *end = i; return start; }
            if (strcasecmp(name, section) == 0) start = (long)i;
        }
    }
    *end = l->n;
    return start;
}

static int is_blank(const char *s)
{
    while (isspace((unsigned char)*s)) s++;
    return *s == 0;
}

static long copy_out(const char *value, char *ret, int size)
{
    if (!ret || size <= 0) return 0;
    size_t len = strlen(value);
    if (len > (size_t)size - 1) len = (size_t)size - 1;
    memcpy(ret, value, len);
    ret[len] = 0;
    return (long)len;
}

/* Windows takes "\\" as a path separator as well as "/": so does this stand-in */
static char *unix_path(const char *path)
{
    char *p = strdup(path);
    for (char *c = p; *c; c++) if (*c == '\\') *c = '/';
    return p;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char defbuf[4096];
    snprintf(defbuf, sizeof defbuf, "%s", def ? def : "");
    char *d = defbuf + strlen(defbuf);
    while (d > defbuf && d[-1] == ' ') *--d = 0; /* trailing blanks of the default are dropped */
    if (!section || !key || !path) return copy_out(defbuf, ret, size);

    lines_t l;
    char *upath = unix_path(path);
    read_lines(upath, &l);
    free(upath);
    size_t end;
    long start = find_section(&l, section, &end);
    long n = -1;
    for (size_t i = start + 1; start >= 0 && i < end && n < 0; i++) {
        const char *v = key_value(l.v[i], key);
        if (v) {
            char *val = strdup(v);
            char *t = trim(val);
            size_t tl = strlen(t);
            if (tl >= 2 && ((t[0] == '"' && t[tl - 1] == '"') || (t[0] == '\'' && t[tl - 1] == '\''))) {
                t[tl - 1] = 0;
                t++;
            }
            n = copy_out(t, ret, size);
            free(val);
        }
    }
    free_lines(&l);
    return n >= 0 ? n : copy_out(defbuf, ret, size);
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    if (!section || !path) return 0;
    lines_t l;
    char *upath = unix_path(path);
    read_lines(upath, &l);
    size_t end;
    long start = find_section(&l, section, &end);
    size_t nlines = l.n;
    char **out = malloc((l.n + 2) * sizeof(char *));
    size_t m = 0;
    char *newline = NULL;
    if (key && value) {
        newline = malloc(strlen(key) + strlen(value) + 2);
        sprintf(newline, "%s=%s", key, value);
    }
    int done = 0;
    for (size_t i = 0; i < nlines; i++) {
        int inside = start >= 0 && i > (size_t)start && i < end;
        if (start >= 0 && !key && i >= (size_t)start && i < end) continue; /* key NULL: delete the section */
        if (inside && key && !done && key_value(l.v[i], key)) {
            done = 1;
            if (newline) out[m++] = newline; /* replace the key; value NULL deletes it */
            continue;
        }
        out[m++] = l.v[i];
        /* new key: after the last non-empty line of the section */
        if (newline && !done && start >= 0 && i >= (size_t)start && i < end) {
            size_t last = end;
            while (last > (size_t)start + 1 && is_blank(l.v[last - 1])) last--;
            if (i == last - 1) { out[m++] = newline; done = 1; }
        }
    }
    char *header = NULL;
    if (newline && !done) { /* new section at the end of the file */
        header = malloc(strlen(section) + 3);
        sprintf(header, "[%s]", section);
        out = realloc(out, (m + 2) * sizeof(char *));
        out[m++] = header;
        out[m++] = newline;
    }
    FILE *f = fopen(upath, "wb");
    free(upath);
    if (f) {
        for (size_t i = 0; i < m; i++) fprintf(f, "%s\r\n", out[i]);
        fclose(f);
    }
    free(out);
    free(header);
    free(newline);
    free_lines(&l);
    return f ? 1 : 0;
}
