/*
 * Stand-in for wintrust.dll's WinVerifyTrust, as 002_TORRARELMaint's AuthenticodeVerifier calls it
 * (WINTRUST_ACTION_GENERIC_VERIFY_V2 over a WINTRUST_FILE_INFO). TORRAREL.Maint.exe.config maps
 * "wintrust.dll" to this library under Mono. There is no trust root on this host, so it NEVER
 * reports a file as trusted: it reads the file and answers why not - unreadable, not a PE image,
 * no signature (no certificate table), or a signature that chains to no trusted root.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <uchar.h>

#define EXPORT __attribute__((visibility("default")))
#define WTD_CHOICE_FILE 1
#define TRUST_E_PROVIDER_UNKNOWN     ((int32_t)0x800B0001)
#define TRUST_E_SUBJECT_FORM_UNKNOWN ((int32_t)0x800B0003)
#define TRUST_E_NOSIGNATURE          ((int32_t)0x800B0100)
#define CERT_E_UNTRUSTEDROOT         ((int32_t)0x800B0109)
#define HRESULT_FILE_NOT_FOUND       ((int32_t)0x80070002)

char *maint_utf8(const char16_t *text);
unsigned char *maint_read_file(const char *path, size_t *size);

typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

typedef struct
{
    uint32_t cbStruct;
    const char16_t *pcwszFilePath;
    void *hFile;
    const GUID *pgKnownSubject;
} WINTRUST_FILE_INFO;

typedef struct
{
    uint32_t cbStruct;
    void *pPolicyCallbackData, *pSIPClientData;
    uint32_t dwUIChoice, fdwRevocationChecks, dwUnionChoice;
    WINTRUST_FILE_INFO *pFile;
    uint32_t dwStateAction;
    void *hWVTStateData, *pwszURLReference;
    uint32_t dwProvFlags, dwUIContext;
    void *pSignatureSettings;
} WINTRUST_DATA;

static const GUID genericVerifyV2 = { 0x00AAC56B, 0xCD44, 0x11d0, { 0x8C, 0xC2, 0x00, 0xC0, 0x4F, 0xC2, 0x95, 0xEE } };

/* Size of the certificate table (data directory 4) of a PE image, or -1 for no PE image. */
static long certificate_table_size(const unsigned char *file, size_t size)
{
    if (size < 64 || file[0] != 'M' || file[1] != 'Z') return -1;
    uint32_t pe;
    memcpy(&pe, file + 0x3C, 4);
    if ((size_t)pe + 24 + 2 > size || memcmp(file + pe, "PE\0\0", 4)) return -1;
    uint16_t magic;
    memcpy(&magic, file + pe + 24, 2);
    size_t entry = pe + 24 + (magic == 0x20B ? 112 : 96) + 4 * 8;
    uint32_t certificateSize = 0;
    if (entry + 8 <= size) memcpy(&certificateSize, file + entry + 4, 4);
    return certificateSize;
}

EXPORT int32_t WinVerifyTrust(void *window, const GUID *action, WINTRUST_DATA *data)
{
    (void)window;
    if (!action || memcmp(action, &genericVerifyV2, sizeof *action)) return TRUST_E_PROVIDER_UNKNOWN;
    if (!data || data->dwUnionChoice != WTD_CHOICE_FILE || !data->pFile || !data->pFile->pcwszFilePath)
        return TRUST_E_SUBJECT_FORM_UNKNOWN;
    char *path = maint_utf8(data->pFile->pcwszFilePath);
    size_t size = 0;
    unsigned char *file = maint_read_file(path, &size);
    free(path);
    if (!file) return HRESULT_FILE_NOT_FOUND;
    long certificates = certificate_table_size(file, size);
    free(file);
    if (certificates < 0) return TRUST_E_SUBJECT_FORM_UNKNOWN;
    return certificates == 0 ? TRUST_E_NOSIGNATURE : CERT_E_UNTRUSTEDROOT;
}
