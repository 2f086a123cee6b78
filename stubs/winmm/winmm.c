// Stand-in for winmm.dll (Windows multimedia): the device count and capability calls, listing the one output and one input device of the SlimDX stand-in plus the sound mapper.
#include <stdint.h>
#include <string.h>

#define MMSYSERR_NOERROR    0
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALPARAM 11
#define WAVE_MAPPER         (-1)
#define MAXPNAMELEN         32
#define WAVE_FORMAT_ALL     0xFFF   /* every 11, 22 and 44 kHz mono/stereo 8/16-bit format */

/* The name is the only field that changes width: 32 chars of 1 byte (ANSI) or 2 bytes (UTF-16),
   told apart by the struct size the caller passes. */
static int fill_caps(intptr_t id, const char *device, uint8_t *caps, int size, int ansi_size, int unicode_size, int support)
{
    const char *name = id == WAVE_MAPPER ? "Microsoft Sound Mapper" : id == 0 ? device : NULL;
    int wide = size == unicode_size, name_bytes = wide ? 2 * MAXPNAMELEN : MAXPNAMELEN;
    if (!name)
        return MMSYSERR_BADDEVICEID;
    if (!caps || (size != ansi_size && !wide))
        return MMSYSERR_INVALPARAM;
    memset(caps, 0, size);
    for (int i = 0; name[i] && i < MAXPNAMELEN - 1; i++)
        caps[8 + (wide ? 2 * i : i)] = (uint8_t)name[i];
    uint8_t *p = caps + 8 + name_bytes;
    uint32_t formats = WAVE_FORMAT_ALL;
    uint16_t channels = 1;
    memcpy(p, &formats, 4);
    memcpy(p + 4, &channels, 2);
    if (support >= 0)
        memcpy(p + 8, &support, 4);
    return MMSYSERR_NOERROR;
}

int waveOutGetNumDevs(void)
{
    return 1;
}

int waveInGetNumDevs(void)
{
    return 1;
}

/* WAVEOUTCAPS2: mid, pid, version, name, formats, channels, reserved, support, three GUIDs. */
int waveOutGetDevCaps(intptr_t id, void *caps, int size)
{
    return fill_caps(id, "Speakers (Stand-in Audio)", caps, size, 100, 132, 0x2C /* volume, L/R volume, sample accurate */);
}

/* WAVEINCAPS2: the same without the support word. */
int waveInGetDevCaps(intptr_t id, void *caps, int size)
{
    return fill_caps(id, "Microphone (Stand-in Audio)", caps, size, 96, 128, -1);
}
