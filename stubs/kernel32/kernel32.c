/*
 * Stand-in for kernel32.dll's GetPrivateProfileString and GetPrivateProfileInt, which Mono does
 * not have. src/IniFile.cs reaches it through the dllmap in src/App.config. Under Mono strings
 * cross as UTF-8, so the INI files read here are UTF-8.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
	char *end;
	while (isspace((unsigned char)*s)) s++;
	end = s + strlen(s);
	while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
	return s;
}

/* Finds key= in [section] (both without regard to case); returns its value or NULL. */
static char *find_value(const char *section, const char *key, const char *file, char *line, int size)
{
	int in_section = 0;
	FILE *f = fopen(file, "r");
	if (f == NULL) return NULL;
	while (fgets(line, size, f) != NULL)
	{
		char *s = trim(line), *end, *value;
		size_t n;
		if (*s == ';') continue;
		if (*s == '[')
		{
			if ((end = strchr(s, ']')) != NULL) *end = '\0';
			in_section = strcasecmp(trim(s + 1), section) == 0;
			continue;
		}
		if (!in_section || (end = strchr(s, '=')) == NULL) continue;
		*end = '\0';
		if (strcasecmp(trim(s), key) != 0) continue;
		value = trim(end + 1);
		n = strlen(value);
		if (n >= 2 && value[0] == '"' && value[n - 1] == '"')
		{
			value[n - 1] = '\0';
			value++;
		}
		fclose(f);
		return value;
	}
	fclose(f);
	return NULL;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, unsigned int size, const char *file)
{
	char line[4096];
	const char *value = find_value(section, key, file, line, sizeof line);
	size_t n;
	if (value == NULL) value = def != NULL ? def : "";
	if (size == 0) return 0;
	n = strlen(value);
	if (n > size - 1)
	{
		n = size - 1;
		while (n > 0 && ((unsigned char)value[n] & 0xC0) == 0x80) n--;	/* not inside a UTF-8 character */
	}
	memcpy(ret, value, n);
	ret[n] = '\0';
	return (unsigned int)n;
}

unsigned int GetPrivateProfileInt(const char *section, const char *key, int def, const char *file)
{
	char line[4096];
	const char *value = find_value(section, key, file, line, sizeof line);
	long n;
	if (value == NULL) return (unsigned int)def;
	n = strtol(value, NULL, 10);
	return n < 0 ? 0 : (unsigned int)n;
}
