/*
 * Stand-in for the two Kernel32 functions PrnFlow calls, which only Windows has. The build
 * compiles it into libKernel32.so next to the library, where Mono finds it for
 * DllImport("Kernel32"). It answers from the C library's locale (LANG, LC_ALL, LC_MEASUREMENT).
 */
#define _GNU_SOURCE
#include <langinfo.h>
#include <locale.h>

#define LOCALE_USER_DEFAULT 0x0400
#define LOCALE_IMEASURE 0x0D

/* No table of locale identifiers here: the user's locale goes by LOCALE_USER_DEFAULT, which
   GetLocaleInfo accepts as Windows' does. */
int GetUserDefaultLCID(void)
{
	return LOCALE_USER_DEFAULT;
}

/* Gets LOCALE_IMEASURE of the user's locale: "0" metric, "1" U.S. Returns the characters written
   with the terminating null, the size needed when size is 0, 0 for other locales and types. */
int GetLocaleInfo(int lcid, int lctype, char *data, int size)
{
	if (lcid != LOCALE_USER_DEFAULT || lctype != LOCALE_IMEASURE)
		return 0;
	if (size == 0)
		return 2;
	if (size < 2)
		return 0;
	locale_t loc = newlocale(LC_MEASUREMENT_MASK, "", (locale_t)0);
	if (loc == (locale_t)0)
		loc = newlocale(LC_MEASUREMENT_MASK, "C", (locale_t)0);
	/* 1 metric, 2 U.S. */
	int us = nl_langinfo_l(_NL_MEASUREMENT_MEASUREMENT, loc)[0] == 2;
	freelocale(loc);
	data[0] = us ? '1' : '0';
	data[1] = 0;
	return 2;
}
