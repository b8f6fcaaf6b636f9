/*
 * Stand-in for the two private-profile calls of the Windows kernel32 library, which Ini.cs
 * imports: plain INI files ([section], key=value, UTF-8). Backslashes in the path are read as
 * '/'.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static FILE *open_file(const char *path, const char *mode)
{
    char name[4096];
    int i;
    strncpy(name, path, sizeof name - 1);
    name[sizeof name - 1] = 0;
    for (i = 0; name[i]; i++)
        if (name[i] == '\\')
            name[i] = '/';
    return fopen(name, mode);
}

/* The whole file, NUL-terminated; an empty text when it cannot be read. */
static char *read_all(const char *path)
{
    FILE *f = open_file(path, "rb");
    char *text;
    long size = 0;
    if (f && fseek(f, 0, SEEK_END) == 0)
        size = ftell(f);
    text = calloc(size + 1, 1);
    if (f) {
        rewind(f);
        size = fread(text, 1, size, f);
        text[size] = 0;
        fclose(f);
    }
    return text;
}

/*
 * Looks for key in [section]. *line and *line_end bound the key's line (*line is NULL when it
 * is not there); *sec_end is where the section's last line ends (NULL when there is no such
 * section). For a key found, *value and *value_len give its trimmed value.
 */
static void find(char *text, const char *section, const char *key, char **line, char **line_end,
                 char **sec_end, char **value, size_t *value_len)
{
    int in = 0;
    char *p = text;
    *line = *sec_end = NULL;
    while (*p) {
        char *e = strchr(p, '\n');
        char *next = e ? e + 1 : p + strlen(p);
        char *s = p, *t = e ? e : next, *eq, *k;
        while (s < t && isspace((unsigned char)*s))
            s++;
        while (t > s && isspace((unsigned char)t[-1]))
            t--;
        if (s < t && *s == '[') {
            if (in)
                return;
            in = t[-1] == ']' && (size_t)(t - s - 2) == strlen(section) && !strncmp(s + 1, section, t - s - 2);
            if (in)
                *sec_end = next;
        } else if (in) {
            *sec_end = next;
            eq = memchr(s, '=', t - s);
            for (k = eq; k && k > s && isspace((unsigned char)k[-1]); k--)
                ;
            if (eq && (size_t)(k - s) == strlen(key) && !strncmp(s, key, k - s)) {
                *line = p;
                *line_end = next;
                for (eq++; eq < t && isspace((unsigned char)*eq); eq++)
                    ;
                *value = eq;
                *value_len = t - eq;
                return;
            }
        }
        p = next;
    }
}

/* Copies the value, or def when the key is missing, cut to size-1 bytes; returns its length. */
int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer, int size, const char *path)
{
    char *text = read_all(path);
    char *line, *line_end, *sec_end, *value;
    size_t len;
    if (size < 1) {
        free(text);
        return 0;
    }
    find(text, section, key, &line, &line_end, &sec_end, &value, &len);
    if (!line) {
        value = (char *)def;
        len = strlen(def);
    }
    if (len > (size_t)size - 1)
        len = size - 1;
    memcpy(buffer, value, len);
    buffer[len] = 0;
    free(text);
    return (int)len;
}

/* Replaces the key in its section, or adds it, or adds the section; 0 when the file cannot be written. */
int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    char *text = read_all(path);
    char *line, *line_end, *sec_end, *val, *at, *rest;
    size_t len;
    FILE *f;
    int ok;
    find(text, section, key, &line, &line_end, &sec_end, &val, &len);
    at = line ? line : sec_end ? sec_end : text + strlen(text);
    rest = line ? line_end : at;
    f = open_file(path, "wb");
    if (!f) {
        free(text);
        return 0;
    }
    fwrite(text, 1, at - text, f);
    if (at > text && at[-1] != '\n')
        fputc('\n', f);
    if (!line && !sec_end)
        fprintf(f, "[%s]\n", section);
    fprintf(f, "%s=%s\n", key, value);
    fputs(rest, f);
    ok = fclose(f) == 0;
    free(text);
    return ok;
}
