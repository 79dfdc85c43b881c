/*
 * Stand-in for the native configuration library "velrevia", which can't be had here.
 * It exports only what Garlevik calls: error names, the ranges of a slot group list and a
 * configuration scrambler. The scrambler is a stand-in transform, not the real cipher.
 */
#include <stdint.h>
#include <stdlib.h>
#include <uchar.h>

typedef struct { int32_t group_begin; int32_t group_end; } group_range;
typedef struct { uint32_t count; group_range *ranges; } slot_group_list;
typedef struct { uint8_t key; } cfg_scrambler;

enum { CFG_OK = 0, CFG_ERR_SCRAMBLE = 4096 };

static const struct { int code; const char16_t *name; } error_names[] = {
    { CFG_OK, u"CFG_OK" },
    { CFG_ERR_SCRAMBLE, u"CFG_ERR_SCRAMBLE" },
};

const char16_t *MtrbGetErrorName(int code)
{
    for (size_t i = 0; i < sizeof error_names / sizeof error_names[0]; i++)
        if (error_names[i].code == code)
            return error_names[i].name;
    return u"CFG_ERR_UNKNOWN";
}

uint32_t VelreviaGetGroupRangeCount(const slot_group_list *list)
{
    return list->count;
}

group_range *VelreviaGetGroupRange(const slot_group_list *list, uint32_t index)
{
    return index < list->count ? &list->ranges[index] : NULL;
}

cfg_scrambler *MtrbAllocCfgScrambler(void)
{
    cfg_scrambler *s = malloc(sizeof *s);
    s->key = 0xA5;
    return s;
}

/* Each output byte is its input byte rotated left by three bits, xor the key and its position. */
int VelreviaCfgScramble(cfg_scrambler *s, uint8_t *out, uint32_t out_len, uint32_t *written,
                        const uint8_t *in, uint32_t in_len)
{
    *written = 0;
    if (in_len > out_len)
        return CFG_ERR_SCRAMBLE;
    for (uint32_t i = 0; i < in_len; i++)
        out[i] = (uint8_t)(((in[i] << 3) | (in[i] >> 5)) ^ s->key ^ (uint8_t)i);
    *written = in_len;
    return CFG_OK;
}

void VelreviaFreeCfgScrambler(cfg_scrambler *s)
{
    free(s);
}
