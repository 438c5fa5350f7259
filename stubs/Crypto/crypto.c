/*
 * Stand-in for the native Crypto.dll that 009's licence client (VALNOTRATools.Permission.Crypto)
 * calls to sign its requests. The real library and its algorithm can't be had; this one gives the
 * client what it reads: a 32-character hex signature of the UTF-16 source text (two FNV-1a 64-bit
 * hashes with different offsets). It signs nothing the real licence server would accept, and the
 * licence-server stand-in refuses every account anyway. Built by 009's project (gcc) into
 * libCrypto.so; VALNOTRATools.Permission.dll.config maps "Crypto.dll" to it for Mono.
 */
#include <stdint.h>
#include <stdio.h>

static uint64_t fnv1a(const uint16_t *src, int32_t length, uint64_t hash)
{
    for (int32_t i = 0; length < 0 ? src[i] != 0 : i < length; i++)
    {
        hash ^= src[i];
        hash *= 1099511628211ULL;
    }
    return hash;
}

static void write_hex(uint64_t value, uint16_t *dst)
{
    char text[17];
    snprintf(text, sizeof text, "%016llx", (unsigned long long)value);
    for (int i = 0; i < 16; i++)
        dst[i] = (uint16_t)text[i];
}

int Encrypt(const uint16_t *source, int32_t sourceLength, uint16_t *encrypt, int32_t encryptLength)
{
    if (encryptLength < 32)
        return -1;
    write_hex(fnv1a(source, sourceLength, 14695981039346656037ULL), encrypt);
    write_hex(fnv1a(source, sourceLength, 1469598103934665603ULL), encrypt + 16);
    if (encryptLength > 32)
        encrypt[32] = 0;
    return 32;
}

int Decrypt(const uint16_t *source, int32_t sourceLength, uint16_t *decrypt, int32_t decryptLength)
{
    if (decryptLength > 0)
        decrypt[0] = 0;
    return 0;
}
