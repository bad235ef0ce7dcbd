/*
 * Stand-in for the download manager's COM server behind Obvemex.ApiClass (a Windows host
 * program that can't be had here). Under Mono on Linux, `new ApiClass()` calls CoCreateInstance
 * from ole32.dll, which Mono loads as libole32.so from LD_LIBRARY_PATH: this library serves it.
 *
 * The object's vtable follows IApi as declared in Obvemex/src/IApi.cs: IUnknown's 3 slots,
 * IDispatch's 4, then IApi's members in declaration order. Only AddUrlAndReferer (the 21st
 * member, slot 27) does work: it pairs line n of the URLs with line n of the referers and
 * queues each pair, appending "URL<TAB>referer" lines to the file that OBVEMEX_QUEUE names
 * (obvemex_queue.txt in the working folder when unset) and printing them. Other slots return
 * E_NOTIMPL.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef uint16_t *BSTR; /* UTF-16, its byte length in the 4 bytes before it */

#define S_OK ((HRESULT)0)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_POINTER ((HRESULT)0x80004003)
#define E_FAIL ((HRESULT)0x80004005)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define IAPI_MEMBERS 81 /* IApi's members */
#define SLOTS (7 + IAPI_MEMBERS)
#define SLOT_ADD_URL_AND_REFERER (7 + 20)

static const GUID CLSID_ApiClass = {0xA79D8FA5, 0x734E, 0x4CA1, {0x89, 0x31, 0xFC, 0x76, 0xFA, 0xF5, 0xFC, 0xFE}};
static const GUID IID_IApi = {0x552808B4, 0x8E20, 0x48EF, {0x91, 0x68, 0x26, 0x2F, 0xCD, 0x0C, 0x56, 0x6E}};
static const GUID IID_IUnknown = {0x00000000, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IDispatch = {0x00020400, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};

typedef struct { void **vtbl; uint32_t refs; } Api;
static void *vtbl[SLOTS];

static HRESULT QueryInterface(Api *self, const GUID *iid, void **out)
{
	if (out == NULL)
		return E_POINTER;
	if (memcmp(iid, &IID_IUnknown, sizeof(GUID)) && memcmp(iid, &IID_IDispatch, sizeof(GUID))
	    && memcmp(iid, &IID_IApi, sizeof(GUID))) {
		*out = NULL;
		return E_NOINTERFACE;
	}
	self->refs++;
	*out = self;
	return S_OK;
}

static uint32_t AddRef(Api *self)
{
	return ++self->refs;
}

static uint32_t Release(Api *self)
{
	uint32_t refs = --self->refs;
	if (refs == 0)
		free(self);
	return refs;
}

static HRESULT NotImplemented(void)
{
	return E_NOTIMPL;
}

static size_t bstr_length(BSTR s)
{
	return s == NULL ? 0 : ((uint32_t *)s)[-1] / 2;
}

/* Writes n UTF-16 units of s to f as UTF-8. */
static void put_utf8(FILE *f, const uint16_t *s, size_t n)
{
	for (size_t i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80) {
			fputc(c, f);
		} else if (c < 0x800) {
			fputc(0xC0 | c >> 6, f);
			fputc(0x80 | (c & 0x3F), f);
		} else if (c < 0x10000) {
			fputc(0xE0 | c >> 12, f);
			fputc(0x80 | (c >> 6 & 0x3F), f);
			fputc(0x80 | (c & 0x3F), f);
		} else {
			fputc(0xF0 | c >> 18, f);
			fputc(0x80 | (c >> 12 & 0x3F), f);
			fputc(0x80 | (c >> 6 & 0x3F), f);
			fputc(0x80 | (c & 0x3F), f);
		}
	}
}

/* Finds the next CRLF-separated line of s from *pos: its start and length. 0 when none is left. */
static int next_line(BSTR s, size_t len, size_t *pos, size_t *start, size_t *n)
{
	if (*pos >= len)
		return 0;
	*start = *pos;
	while (*pos < len && s[*pos] != '\r' && s[*pos] != '\n')
		(*pos)++;
	*n = *pos - *start;
	if (*pos < len && s[*pos] == '\r')
		(*pos)++;
	if (*pos < len && s[*pos] == '\n')
		(*pos)++;
	return 1;
}

static HRESULT AddUrlAndReferer(Api *self, BSTR urls, BSTR referers, int32_t flag)
{
	const char *name = getenv("OBVEMEX_QUEUE");
	size_t url_length = bstr_length(urls), referer_length = bstr_length(referers);
	size_t url_pos = 0, referer_pos = 0, url_start, url_n, referer_start = 0, referer_n;
	FILE *queue = fopen(name != NULL && *name ? name : "obvemex_queue.txt", "a");
	if (queue == NULL)
		return E_FAIL;
	while (next_line(urls, url_length, &url_pos, &url_start, &url_n)) {
		if (!next_line(referers, referer_length, &referer_pos, &referer_start, &referer_n))
			referer_n = 0;
		if (url_n == 0)
			continue;
		for (int i = 0; i < 2; i++) {
			FILE *out = i == 0 ? queue : stdout;
			put_utf8(out, urls + url_start, url_n);
			fputc('\t', out);
			put_utf8(out, referers + referer_start, referer_n);
			fputc('\n', out);
		}
	}
	fclose(queue);
	fflush(stdout);
	return S_OK;
}

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
	Api *api;
	HRESULT hr;
	if (out == NULL)
		return E_POINTER;
	*out = NULL;
	if (memcmp(clsid, &CLSID_ApiClass, sizeof(GUID)))
		return REGDB_E_CLASSNOTREG;
	for (int i = 0; i < SLOTS; i++)
		vtbl[i] = (void *)NotImplemented;
	vtbl[0] = (void *)QueryInterface;
	vtbl[1] = (void *)AddRef;
	vtbl[2] = (void *)Release;
	vtbl[SLOT_ADD_URL_AND_REFERER] = (void *)AddUrlAndReferer;
	api = calloc(1, sizeof(Api));
	api->vtbl = vtbl;
	api->refs = 1;
	hr = QueryInterface(api, iid, out);
	Release(api);
	return hr;
}
