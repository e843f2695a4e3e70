/* Stand-in for kernel32.dll's INI file calls (stubs/Win32), built into bin/libkernel32.so:
 * GetPrivateProfileString and WritePrivateProfileString, under the plain names Mono probes first.
 * Strings are UTF-8. An INI name without a folder is looked up in the folder $WINDIR names (the Windows
 * folder on Windows); names are matched without regard to case, as on Windows. */
#include <ctype.h>
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAXLINES 4096
#define MAXLINE 2048

/* The file an INI name stands for: backslashes become slashes, a bare name goes to $WINDIR, and an existing
 * file whose name differs only in case is taken. */
static void ini_path(const char *name, char *out, size_t n)
{
	char buf[4096];
	size_t i;
	snprintf(buf, sizeof buf, "%s", name);
	for (i = 0; buf[i]; i++)
		if (buf[i] == '\\')
			buf[i] = '/';
	if (!strchr(buf, '/')) {
		const char *w = getenv("WINDIR");
		char tmp[4096];
		snprintf(tmp, sizeof tmp, "%s/%s", w && *w ? w : ".", buf);
		snprintf(buf, sizeof buf, "%s", tmp);
	}
	snprintf(out, n, "%s", buf);
	FILE *f = fopen(buf, "r");
	if (f) {
		fclose(f);
		return;
	}
	char *slash = strrchr(buf, '/');
	*slash = 0;
	DIR *d = opendir(*buf ? buf : "/");
	if (!d)
		return;
	struct dirent *e;
	while ((e = readdir(d)))
		if (strcasecmp(e->d_name, slash + 1) == 0) {
			snprintf(out, n, "%s/%s", buf, e->d_name);
			break;
		}
	closedir(d);
}

static char *trim(char *s)
{
	char *e;
	while (*s == ' ' || *s == '\t')
		s++;
	e = s + strlen(s);
	while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n'))
		*--e = 0;
	return s;
}

/* Reads the file into lines; returns the count (0 if there is no file). */
static int read_lines(const char *path, char **lines)
{
	FILE *f = fopen(path, "r");
	char buf[MAXLINE];
	int n = 0;
	if (!f)
		return 0;
	while (n < MAXLINES && fgets(buf, sizeof buf, f)) {
		char *s = buf;
		if (n == 0 && (unsigned char)s[0] == 0xEF && (unsigned char)s[1] == 0xBB && (unsigned char)s[2] == 0xBF)
			s += 3;
		s[strcspn(s, "\r\n")] = 0;
		lines[n++] = strdup(s);
	}
	fclose(f);
	return n;
}

static void free_lines(char **lines, int n)
{
	int i;
	for (i = 0; i < n; i++)
		free(lines[i]);
}

/* Whether the line opens the section app. */
static int is_section(const char *line, const char *app)
{
	char buf[MAXLINE], *s;
	snprintf(buf, sizeof buf, "%s", line);
	s = trim(buf);
	if (*s != '[' || !strchr(s, ']'))
		return 0;
	*strchr(s, ']') = 0;
	return strcasecmp(trim(s + 1), app) == 0;
}

/* The value of the key in the line, or NULL. */
static char *key_value(const char *line, const char *key, char *buf, size_t n)
{
	char *s, *eq;
	snprintf(buf, n, "%s", line);
	s = trim(buf);
	eq = strchr(s, '=');
	if (*s == '[' || *s == ';' || !eq)
		return NULL;
	*eq = 0;
	if (strcasecmp(trim(s), key) != 0)
		return NULL;
	return trim(eq + 1);
}

static unsigned int copy_out(const char *v, char *ret, unsigned int size)
{
	size_t len = strlen(v);
	if (size == 0)
		return 0;
	if (len >= size)
		len = size - 1;
	memcpy(ret, v, len);
	ret[len] = 0;
	return (unsigned int)len;
}

unsigned int GetPrivateProfileString(const char *app, const char *key, const char *def, char *ret,
	unsigned int size, const char *file)
{
	char path[4096], buf[MAXLINE], *lines[MAXLINES], *v;
	int n, i, in = 0;
	unsigned int r;
	char dflt[MAXLINE];
	snprintf(dflt, sizeof dflt, "%s", def ? def : "");
	if (!app || !key || !file)
		return copy_out(trim(dflt), ret, size);
	ini_path(file, path, sizeof path);
	n = read_lines(path, lines);
	for (i = 0; i < n; i++) {
		if (strchr(lines[i], '[') && trim(strcpy(buf, lines[i]))[0] == '[') {
			in = is_section(lines[i], app);
			continue;
		}
		if (in && (v = key_value(lines[i], key, buf, sizeof buf))) {
			size_t l = strlen(v);
			if (l >= 2 && (v[0] == '"' || v[0] == '\'') && v[l - 1] == v[0]) {
				v[l - 1] = 0;
				v++;
			}
			r = copy_out(v, ret, size);
			free_lines(lines, n);
			return r;
		}
	}
	free_lines(lines, n);
	return copy_out(trim(dflt), ret, size);
}

int WritePrivateProfileString(const char *app, const char *key, const char *val, const char *file)
{
	char path[4096], buf[MAXLINE], *lines[MAXLINES];
	int n, i, in = 0, sec = -1, last = -1, done = 0;
	FILE *f;
	if (!app || !file)
		return 1;
	ini_path(file, path, sizeof path);
	n = read_lines(path, lines);
	for (i = 0; i < n; i++) {
		if (trim(strcpy(buf, lines[i]))[0] == '[') {
			in = is_section(lines[i], app);
			if (in)
				sec = last = i;
			continue;
		}
		if (!in)
			continue;
		if (*trim(strcpy(buf, lines[i])))
			last = i;
		if (key && !done && key_value(lines[i], key, buf, sizeof buf)) {
			free(lines[i]);
			lines[i] = NULL;
			if (val) {
				snprintf(buf, sizeof buf, "%s=%s", key, val);
				lines[i] = strdup(buf);
			}
			done = 1;
		}
	}
	f = fopen(path, "w");
	if (!f) {
		free_lines(lines, n);
		return 0;
	}
	in = 0;
	for (i = 0; i < n; i++) {
		if (lines[i] && trim(strcpy(buf, lines[i]))[0] == '[')
			in = is_section(lines[i], app);
		if (lines[i] && !(in && !key))		/* a NULL key deletes the section */
			fprintf(f, "%s\r\n", lines[i]);
		if (i == last && key && val && !done)
			fprintf(f, "%s=%s\r\n", key, val);
	}
	if (sec < 0 && key && val)
		fprintf(f, "[%s]\r\n%s=%s\r\n", app, key, val);
	fclose(f);
	for (i = 0; i < n; i++)
		free(lines[i]);
	return 1;
}
