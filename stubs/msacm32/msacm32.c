// Stand-in for msacm32.dll (Windows Audio Compression Manager): one driver converting 16-bit mono PCM <-> GSM 6.10 (WAV #49) through libgsm.
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <gsm.h>

typedef uint32_t DWORD;
typedef uint16_t WORD;
typedef uintptr_t DWORD_PTR;
typedef int MMRESULT;

#define MMSYSERR_NOERROR        0
#define MMSYSERR_INVALHANDLE    5
#define MMSYSERR_NOMEM          7
#define MMSYSERR_NOTSUPPORTED   8
#define MMSYSERR_INVALFLAG      10
#define MMSYSERR_INVALPARAM     11
#define ACMERR_NOTPOSSIBLE      512
#define ACMERR_UNPREPARED       514

#define WAVE_FORMAT_PCM         1
#define WAVE_FORMAT_GSM610      49
#define SUPPORTF_CODEC          1
#define FORMATENUMF_WFORMATTAG  0x00010000
#define FORMATSUGGESTF_WFORMATTAG 0x00010000
#define FORMATTAGDETAILSF_FORMATTAG   1
#define FORMATTAGDETAILSF_LARGESTSIZE 2
#define STREAMOPENF_NONREALTIME 4
#define STREAMCONVERTF_BLOCKALIGN 0x04
#define STREAMCONVERTF_START    0x10
#define STATUSF_DONE            0x00010000
#define STATUSF_PREPARED        0x00020000

#define PCM_BLOCK 640   /* 320 samples of 16-bit mono */
#define GSM_BLOCK 65    /* two WAV #49 frames of 32 + 33 bytes */

#pragma pack(push, 2)
typedef struct { WORD wFormatTag, nChannels; DWORD nSamplesPerSec, nAvgBytesPerSec; WORD nBlockAlign, wBitsPerSample, cbSize; } WAVEFORMATEX;
typedef struct { WAVEFORMATEX wfx; WORD wSamplesPerBlock; } GSM610WAVEFORMAT;
#pragma pack(pop)

typedef struct {
    DWORD cbStruct, fccType, fccComp; WORD wMid, wPid;
    DWORD vdwACM, vdwDriver, fdwSupport, cFormatTags, cFilterTags; void *hicon;
    char szShortName[32], szLongName[128], szCopyright[80], szLicensing[128], szFeatures[512];
} ACMDRIVERDETAILS;
typedef struct { DWORD cbStruct, dwFormatTagIndex, dwFormatTag, cbFormatSize, fdwSupport, cStandardFormats; char szFormatTag[48]; } ACMFORMATTAGDETAILS;
typedef struct { DWORD cbStruct, dwFormatIndex, dwFormatTag, fdwSupport; WAVEFORMATEX *pwfx; DWORD cbwfx; char szFormat[128]; } ACMFORMATDETAILS;
typedef struct {
    DWORD cbStruct, fdwStatus; DWORD_PTR dwUser;
    uint8_t *pbSrc; DWORD cbSrcLength, cbSrcLengthUsed; DWORD_PTR dwSrcUser;
    uint8_t *pbDst; DWORD cbDstLength, cbDstLengthUsed; DWORD_PTR dwDstUser;
    DWORD dwReservedDriver[10];
} ACMSTREAMHEADER;

typedef int (*DRIVERENUMCB)(void *hadid, DWORD_PTR dwInstance, DWORD fdwSupport);
typedef int (*FORMATTAGENUMCB)(void *hadid, ACMFORMATTAGDETAILS *paftd, DWORD_PTR dwInstance, DWORD fdwSupport);
typedef int (*FORMATENUMCB)(void *hadid, ACMFORMATDETAILS *pafd, DWORD_PTR dwInstance, DWORD fdwSupport);

static int driver;                      /* its address is the one driver id */
#define DRIVER ((void *)&driver)
static const struct { DWORD tag, size; const char *name; } tags[] = {
    { WAVE_FORMAT_PCM, 16, "PCM" },
    { WAVE_FORMAT_GSM610, sizeof(GSM610WAVEFORMAT), "GSM 6.10" },
};
static const DWORD rates[] = { 8000, 11025, 22050, 44100 };

/* Open streams; handles are ids never reused, so a stale handle is refused instead of touching freed memory. */
typedef struct stream { struct stream *next; uintptr_t id; int encode; gsm g; } stream;
static stream *streams;
static uintptr_t last_id;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static int tag_index(DWORD tag)
{
    for (int i = 0; i < 2; i++)
        if (tags[i].tag == tag)
            return i;
    return -1;
}

static void make_format(DWORD tag, DWORD rate, WAVEFORMATEX *p)
{
    GSM610WAVEFORMAT f;
    memset(&f, 0, sizeof f);
    f.wfx.wFormatTag = (WORD)tag;
    f.wfx.nChannels = 1;
    f.wfx.nSamplesPerSec = rate;
    if (tag == WAVE_FORMAT_GSM610) {
        f.wfx.nBlockAlign = GSM_BLOCK;
        f.wfx.nAvgBytesPerSec = (rate * GSM_BLOCK + 160) / 320;
        f.wfx.cbSize = 2;
        f.wSamplesPerBlock = 320;
    } else {
        f.wfx.nBlockAlign = 2;
        f.wfx.wBitsPerSample = 16;
        f.wfx.nAvgBytesPerSec = rate * 2;
    }
    memcpy(p, &f, tags[tag_index(tag)].size);
}

static int pcm_ok(const WAVEFORMATEX *w)
{
    return w->wFormatTag == WAVE_FORMAT_PCM && w->nChannels == 1 && w->wBitsPerSample == 16 && w->nBlockAlign == 2 && w->nSamplesPerSec > 0;
}

static int gsm_ok(const WAVEFORMATEX *w)
{
    return w->wFormatTag == WAVE_FORMAT_GSM610 && w->nChannels == 1 && w->nBlockAlign == GSM_BLOCK && w->nSamplesPerSec > 0
        && w->cbSize >= 2 && ((const GSM610WAVEFORMAT *)w)->wSamplesPerBlock == 320;
}

static void fill_tag(int i, ACMFORMATTAGDETAILS *p)
{
    p->dwFormatTagIndex = i;
    p->dwFormatTag = tags[i].tag;
    p->cbFormatSize = tags[i].size;
    p->fdwSupport = SUPPORTF_CODEC;
    p->cStandardFormats = sizeof rates / sizeof rates[0];
    snprintf(p->szFormatTag, sizeof p->szFormatTag, "%s", tags[i].name);
}

static gsm new_gsm(void)
{
    int one = 1;
    gsm g = gsm_create();
    if (g)
        gsm_option(g, GSM_OPT_WAV49, &one);
    return g;
}

static stream *find(void *has)
{
    pthread_mutex_lock(&lock);
    stream *s = streams;
    while (s && s->id != (uintptr_t)has)
        s = s->next;
    pthread_mutex_unlock(&lock);
    return s;
}

MMRESULT acmDriverEnum(DRIVERENUMCB fnCallback, DWORD_PTR dwInstance, DWORD fdwEnum)
{
    if (!fnCallback)
        return MMSYSERR_INVALPARAM;
    fnCallback(DRIVER, dwInstance, SUPPORTF_CODEC);
    return MMSYSERR_NOERROR;
}

MMRESULT acmDriverDetails(void *hadid, ACMDRIVERDETAILS *padd, DWORD fdwDetails)
{
    if (hadid != DRIVER)
        return MMSYSERR_INVALHANDLE;
    if (fdwDetails)
        return MMSYSERR_INVALFLAG;
    if (!padd || padd->cbStruct < sizeof *padd)
        return MMSYSERR_INVALPARAM;
    DWORD cb = padd->cbStruct;
    memset(padd, 0, sizeof *padd);
    padd->cbStruct = cb;
    padd->fccType = 'a' | 'u' << 8 | 'd' << 16 | (DWORD)'c' << 24;
    padd->fdwSupport = SUPPORTF_CODEC;
    padd->cFormatTags = 2;
    strcpy(padd->szShortName, "GSM 6.10");
    strcpy(padd->szLongName, "GSM 6.10 Audio CODEC (libgsm)");
    strcpy(padd->szFeatures, "Converts 16-bit mono PCM to and from GSM 6.10 (WAV #49).");
    return MMSYSERR_NOERROR;
}

MMRESULT acmFormatTagEnum(void *had, ACMFORMATTAGDETAILS *paftd, FORMATTAGENUMCB fnCallback, DWORD_PTR dwInstance, DWORD fdwEnum)
{
    if (had && had != DRIVER)
        return MMSYSERR_INVALHANDLE;
    if (fdwEnum)
        return MMSYSERR_INVALFLAG;
    if (!paftd || !fnCallback || paftd->cbStruct < sizeof *paftd)
        return MMSYSERR_INVALPARAM;
    for (int i = 0; i < 2; i++) {
        fill_tag(i, paftd);
        if (!fnCallback(DRIVER, paftd, dwInstance, SUPPORTF_CODEC))
            break;
    }
    return MMSYSERR_NOERROR;
}

MMRESULT acmFormatTagDetails(void *had, ACMFORMATTAGDETAILS *paftd, DWORD fdwDetails)
{
    if (had && had != DRIVER)
        return MMSYSERR_INVALHANDLE;
    if (!paftd || paftd->cbStruct < sizeof *paftd)
        return MMSYSERR_INVALPARAM;
    if (fdwDetails != FORMATTAGDETAILSF_FORMATTAG && fdwDetails != FORMATTAGDETAILSF_LARGESTSIZE)
        return MMSYSERR_INVALFLAG;
    /* LARGESTSIZE with tag 0 asks for the largest format of any tag. */
    int i = (fdwDetails == FORMATTAGDETAILSF_LARGESTSIZE && paftd->dwFormatTag == 0) ? 1 : tag_index(paftd->dwFormatTag);
    if (i < 0)
        return ACMERR_NOTPOSSIBLE;
    fill_tag(i, paftd);
    return MMSYSERR_NOERROR;
}

MMRESULT acmFormatEnum(void *had, ACMFORMATDETAILS *pafd, FORMATENUMCB fnCallback, DWORD_PTR dwInstance, DWORD fdwEnum)
{
    if (had && had != DRIVER)
        return MMSYSERR_INVALHANDLE;
    if (fdwEnum & ~FORMATENUMF_WFORMATTAG)
        return MMSYSERR_INVALFLAG;
    if (!pafd || !fnCallback || pafd->cbStruct < sizeof *pafd || !pafd->pwfx)
        return MMSYSERR_INVALPARAM;
    DWORD only = (fdwEnum & FORMATENUMF_WFORMATTAG) ? pafd->pwfx->wFormatTag : 0;
    for (int t = 0; t < 2; t++) {
        if (only && tags[t].tag != only)
            continue;
        if (pafd->cbwfx < tags[t].size)
            return MMSYSERR_INVALPARAM;
        for (DWORD i = 0; i < sizeof rates / sizeof rates[0]; i++) {
            make_format(tags[t].tag, rates[i], pafd->pwfx);
            pafd->dwFormatIndex = i;
            pafd->dwFormatTag = tags[t].tag;
            pafd->fdwSupport = SUPPORTF_CODEC;
            snprintf(pafd->szFormat, sizeof pafd->szFormat, tags[t].tag == WAVE_FORMAT_PCM ? "%u Hz, 16 Bit, Mono" : "%u Hz, Mono, %u bytes/s",
                     (unsigned)rates[i], (unsigned)pafd->pwfx->nAvgBytesPerSec);
            if (!fnCallback(DRIVER, pafd, dwInstance, SUPPORTF_CODEC))
                return MMSYSERR_NOERROR;
        }
    }
    return MMSYSERR_NOERROR;
}

MMRESULT acmMetrics(void *hao, unsigned uMetric, void *pMetric)
{
    DWORD v;
    if (!pMetric)
        return MMSYSERR_INVALPARAM;
    switch (uMetric) {
    case 1: case 2: case 20: case 21: v = 1; break;                              /* drivers, codecs */
    case 3: case 4: case 5: case 6: case 22: case 23: case 24: v = 0; break;     /* converters, filters, disabled, hardware */
    case 50: v = sizeof(GSM610WAVEFORMAT); break;                                /* max format size */
    case 51: v = 0; break;                                                       /* max filter size: no filters */
    case 100: case 101:                                                          /* driver support, priority */
        if (hao != DRIVER)
            return MMSYSERR_INVALHANDLE;
        v = uMetric == 100 ? SUPPORTF_CODEC : 1;
        break;
    default: return MMSYSERR_NOTSUPPORTED;                                       /* no wave hardware here */
    }
    memcpy(pMetric, &v, sizeof v);
    return MMSYSERR_NOERROR;
}

MMRESULT acmFormatSuggest(void *had, WAVEFORMATEX *pwfxSrc, WAVEFORMATEX *pwfxDst, DWORD cbwfxDst, DWORD fdwSuggest)
{
    if (had && had != DRIVER)
        return MMSYSERR_INVALHANDLE;
    if (fdwSuggest & ~FORMATSUGGESTF_WFORMATTAG)
        return MMSYSERR_INVALFLAG;
    if (!pwfxSrc || !pwfxDst)
        return MMSYSERR_INVALPARAM;
    DWORD want = (fdwSuggest & FORMATSUGGESTF_WFORMATTAG) ? pwfxDst->wFormatTag : 0, tag;
    if (pcm_ok(pwfxSrc) && (!want || want == WAVE_FORMAT_GSM610))
        tag = WAVE_FORMAT_GSM610;
    else if (gsm_ok(pwfxSrc) && (!want || want == WAVE_FORMAT_PCM))
        tag = WAVE_FORMAT_PCM;
    else
        return ACMERR_NOTPOSSIBLE;
    if (cbwfxDst < tags[tag_index(tag)].size)
        return MMSYSERR_INVALPARAM;
    make_format(tag, pwfxSrc->nSamplesPerSec, pwfxDst);
    return MMSYSERR_NOERROR;
}

MMRESULT acmStreamOpen(void **phas, void *had, WAVEFORMATEX *pwfxSrc, WAVEFORMATEX *pwfxDst, void *pwfltr,
                       DWORD_PTR dwCallback, DWORD_PTR dwInstance, DWORD fdwOpen)
{
    if (had && had != DRIVER)
        return MMSYSERR_INVALHANDLE;
    if (fdwOpen & ~STREAMOPENF_NONREALTIME)
        return MMSYSERR_INVALFLAG;
    if (!phas || !pwfxSrc || !pwfxDst)
        return MMSYSERR_INVALPARAM;
    *phas = NULL;
    int encode = pcm_ok(pwfxSrc) && gsm_ok(pwfxDst);
    if (pwfltr || pwfxSrc->nSamplesPerSec != pwfxDst->nSamplesPerSec || !(encode || (gsm_ok(pwfxSrc) && pcm_ok(pwfxDst))))
        return ACMERR_NOTPOSSIBLE;
    stream *s = calloc(1, sizeof *s);
    if (!s || !(s->g = new_gsm())) {
        free(s);
        return MMSYSERR_NOMEM;
    }
    s->encode = encode;
    pthread_mutex_lock(&lock);
    s->id = ++last_id;
    s->next = streams;
    streams = s;
    pthread_mutex_unlock(&lock);
    *phas = (void *)s->id;
    return MMSYSERR_NOERROR;
}

MMRESULT acmStreamClose(void *has, DWORD fdwClose)
{
    if (fdwClose)
        return MMSYSERR_INVALFLAG;
    pthread_mutex_lock(&lock);
    stream **p = &streams, *s;
    while (*p && (*p)->id != (uintptr_t)has)
        p = &(*p)->next;
    if ((s = *p))
        *p = s->next;
    pthread_mutex_unlock(&lock);
    if (!s)
        return MMSYSERR_INVALHANDLE;
    gsm_destroy(s->g);
    free(s);
    return MMSYSERR_NOERROR;
}

MMRESULT acmStreamSize(void *has, DWORD cbInput, DWORD *pdwOutputBytes, DWORD fdwSize)
{
    stream *s = find(has);
    if (!s)
        return MMSYSERR_INVALHANDLE;
    if (fdwSize)        /* only ACM_STREAMSIZEF_SOURCE */
        return MMSYSERR_INVALFLAG;
    if (!pdwOutputBytes)
        return MMSYSERR_INVALPARAM;
    DWORD sb = s->encode ? PCM_BLOCK : GSM_BLOCK, db = s->encode ? GSM_BLOCK : PCM_BLOCK;
    *pdwOutputBytes = (cbInput + sb - 1) / sb * db;
    return MMSYSERR_NOERROR;
}

static MMRESULT check_header(void *has, ACMSTREAMHEADER *pash, DWORD fdw, stream **ps)
{
    if (!(*ps = find(has)))
        return MMSYSERR_INVALHANDLE;
    if (fdw)
        return MMSYSERR_INVALFLAG;
    if (!pash || pash->cbStruct < sizeof *pash)
        return MMSYSERR_INVALPARAM;
    return MMSYSERR_NOERROR;
}

MMRESULT acmStreamPrepareHeader(void *has, ACMSTREAMHEADER *pash, DWORD fdwPrepare)
{
    stream *s;
    MMRESULT r = check_header(has, pash, fdwPrepare, &s);
    if (r == MMSYSERR_NOERROR)
        pash->fdwStatus = STATUSF_PREPARED;
    return r;
}

MMRESULT acmStreamUnprepareHeader(void *has, ACMSTREAMHEADER *pash, DWORD fdwUnprepare)
{
    stream *s;
    MMRESULT r = check_header(has, pash, fdwUnprepare, &s);
    if (r == MMSYSERR_NOERROR && !(pash->fdwStatus & STATUSF_PREPARED))
        r = ACMERR_UNPREPARED;
    if (r == MMSYSERR_NOERROR)
        pash->fdwStatus = 0;
    return r;
}

/* Converts whole blocks only (as with ACM_STREAMCONVERTF_BLOCKALIGN); the rest of the source is left unused. */
MMRESULT acmStreamConvert(void *has, ACMSTREAMHEADER *pash, DWORD fdwConvert)
{
    stream *s;
    MMRESULT r = check_header(has, pash, fdwConvert & ~(STREAMCONVERTF_BLOCKALIGN | STREAMCONVERTF_START), &s);
    if (r != MMSYSERR_NOERROR)
        return r;
    if (!(pash->fdwStatus & STATUSF_PREPARED))
        return ACMERR_UNPREPARED;
    if (fdwConvert & STREAMCONVERTF_START) {
        gsm g = new_gsm();
        if (!g)
            return MMSYSERR_NOMEM;
        gsm_destroy(s->g);
        s->g = g;
    }
    DWORD sb = s->encode ? PCM_BLOCK : GSM_BLOCK, db = s->encode ? GSM_BLOCK : PCM_BLOCK;
    DWORD n = pash->cbSrcLength / sb;
    if (pash->cbDstLength / db < n)
        n = pash->cbDstLength / db;
    for (DWORD i = 0; i < n; i++) {
        uint8_t *src = pash->pbSrc + i * sb, *dst = pash->pbDst + i * db;
        gsm_signal pcm[320];
        if (s->encode) {
            memcpy(pcm, src, PCM_BLOCK);
            gsm_encode(s->g, pcm, dst);
            gsm_encode(s->g, pcm + 160, dst + 32);
        } else {
            gsm_decode(s->g, src, pcm);
            gsm_decode(s->g, src + 33, pcm + 160);
            memcpy(dst, pcm, PCM_BLOCK);
        }
    }
    pash->cbSrcLengthUsed = n * sb;
    pash->cbDstLengthUsed = n * db;
    pash->fdwStatus |= STATUSF_DONE;
    return MMSYSERR_NOERROR;
}
