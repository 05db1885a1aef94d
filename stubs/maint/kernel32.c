/*
 * Stand-in for the kernel32.dll module calls of 002_TORRARELMaint (NativeSdkAdapter and
 * MaintenanceManifest): LoadLibraryEx, GetProcAddress, FreeLibrary and the resource reading
 * FindResource, SizeofResource, LoadResource, LockResource. TORRAREL.Maint.exe.config maps
 * "kernel32.dll" to this library under Mono.
 * A library loaded to run is opened with dlopen (the engine stand-in is an ELF library). One loaded
 * as a data file (LOAD_LIBRARY_AS_DATAFILE) is read into memory and its PE resource directory is
 * walked as Windows does; as on Windows, such a handle has its low bit set. Errors go to errno,
 * which Mono reads for SetLastError; 2 is ERROR_FILE_NOT_FOUND on both systems.
 */
#include <dlfcn.h>
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <uchar.h>

#define EXPORT __attribute__((visibility("default")))
#define LOAD_LIBRARY_AS_DATAFILE 0x00000002u
#define ERROR_BAD_EXE_FORMAT 193
#define ERROR_PROC_NOT_FOUND 127
#define ERROR_RESOURCE_NOT_FOUND 1814

typedef struct { unsigned char *data; size_t size; } DataModule;

/* UTF-16 (as Mono passes CharSet.Unicode strings) to UTF-8, surrogate pairs joined. */
char *maint_utf8(const char16_t *text)
{
    size_t length = 0;
    while (text[length]) length++;
    char *out = malloc(length * 3 + 1), *p = out;
    for (size_t i = 0; i < length; i++)
    {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3F); *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

/* Reads a whole file; NULL with errno set when it cannot. */
unsigned char *maint_read_file(const char *path, size_t *size)
{
    FILE *file = fopen(path, "rb");
    if (!file) return NULL;
    unsigned char *data = NULL;
    if (fseek(file, 0, SEEK_END) == 0)
    {
        long length = ftell(file);
        rewind(file);
        data = length >= 0 ? malloc(length + 1) : NULL;
        if (data && fread(data, 1, length, file) != (size_t)length) { free(data); data = NULL; errno = EIO; }
        *size = length;
    }
    fclose(file);
    return data;
}

static uint32_t u32(const DataModule *m, size_t offset) { return offset + 4 <= m->size ? *(uint32_t *)(m->data + offset) : 0; }
static uint16_t u16(const DataModule *m, size_t offset) { return offset + 2 <= m->size ? *(uint16_t *)(m->data + offset) : 0; }

/* Maps an RVA to a file offset through the section table; 0 when no section holds it. */
static size_t rva_to_offset(const DataModule *m, uint32_t rva)
{
    uint32_t pe = u32(m, 0x3C);
    size_t sections = pe + 24 + u16(m, pe + 20);
    for (unsigned i = 0; i < u16(m, pe + 6); i++)
    {
        size_t s = sections + i * 40;
        uint32_t address = u32(m, s + 12), length = u32(m, s + 8) ? u32(m, s + 8) : u32(m, s + 16);
        if (rva >= address && rva < address + length) return u32(m, s + 20) + (rva - address);
    }
    return 0;
}

/* File offset of the resource directory, or 0 for a file that is no PE image or has none. */
static size_t resource_root(const DataModule *m)
{
    if (m->size < 64 || m->data[0] != 'M' || m->data[1] != 'Z') return 0;
    uint32_t pe = u32(m, 0x3C);
    if (u32(m, pe) != 0x00004550u) return 0;
    size_t optional = pe + 24;
    uint16_t magic = u16(m, optional);
    size_t directories = magic == 0x10B ? optional + 96 : magic == 0x20B ? optional + 112 : 0;
    if (!directories || u32(m, directories - 4) <= 2) return 0;
    uint32_t rva = u32(m, directories + 2 * 8);
    return rva ? rva_to_offset(m, rva) : 0;
}

/* Finds the entry of one directory level matching an integer id or a name (case-insensitive). */
static uint32_t find_entry(const DataModule *m, size_t root, size_t directory, const char16_t *key, int first)
{
    unsigned named = u16(m, directory + 12), ids = u16(m, directory + 14);
    for (unsigned i = 0; i < named + ids; i++)
    {
        size_t entry = directory + 16 + i * 8;
        uint32_t name = u32(m, entry), target = u32(m, entry + 4);
        if (first) return target;
        if ((uintptr_t)key < 0x10000) { if (!(name & 0x80000000u) && name == (uintptr_t)key) return target; continue; }
        if (!(name & 0x80000000u)) continue;
        size_t string = root + (name & 0x7FFFFFFFu);
        unsigned length = u16(m, string), k = 0;
        for (; k < length && key[k]; k++)
        {
            char16_t a = u16(m, string + 2 + k * 2), b = key[k];
            if ((a >= 'a' && a <= 'z' ? a - 32 : a) != (b >= 'a' && b <= 'z' ? b - 32 : b)) break;
        }
        if (k == length && !key[k]) return target;
    }
    return 0;
}

EXPORT void *LoadLibraryEx(const char16_t *fileName, void *file, uint32_t flags)
{
    (void)file;
    char *path = maint_utf8(fileName);
    void *module = NULL;
    if (flags & LOAD_LIBRARY_AS_DATAFILE)
    {
        DataModule *data = malloc(sizeof *data);
        data->data = maint_read_file(path, &data->size);
        if (data->data) module = (void *)((uintptr_t)data | 1);
        else free(data);
    }
    else
    {
        FILE *probe = fopen(path, "rb");
        if (probe)
        {
            fclose(probe);
            module = dlopen(path, RTLD_NOW | RTLD_LOCAL);
            if (!module) errno = ERROR_BAD_EXE_FORMAT;
        }
    }
    free(path);
    return module;
}

EXPORT void *GetProcAddress(void *module, const char *name)
{
    void *function = ((uintptr_t)module & 1) ? NULL : dlsym(module, name);
    if (!function) errno = ERROR_PROC_NOT_FOUND;
    return function;
}

EXPORT int FreeLibrary(void *module)
{
    if (!((uintptr_t)module & 1)) return dlclose(module) == 0;
    DataModule *data = (DataModule *)((uintptr_t)module & ~(uintptr_t)1);
    free(data->data);
    free(data);
    return 1;
}

/* The handle returned is the file offset (plus one) of the resource's data entry. */
EXPORT void *FindResource(void *module, const char16_t *name, const char16_t *type)
{
    errno = ERROR_RESOURCE_NOT_FOUND;
    if (!((uintptr_t)module & 1)) return NULL;
    const DataModule *m = (DataModule *)((uintptr_t)module & ~(uintptr_t)1);
    size_t root = resource_root(m);
    if (!root) return NULL;
    uint32_t level = find_entry(m, root, root, type, 0);
    if (!(level & 0x80000000u)) return NULL;
    level = find_entry(m, root, root + (level & 0x7FFFFFFFu), name, 0);
    if (!(level & 0x80000000u)) return NULL;
    level = find_entry(m, root, root + (level & 0x7FFFFFFFu), NULL, 1);
    if (!level || (level & 0x80000000u)) return NULL;
    return (void *)(uintptr_t)(root + level + 1);
}

EXPORT uint32_t SizeofResource(void *module, void *resource)
{
    if (!((uintptr_t)module & 1) || !resource) return 0;
    const DataModule *m = (DataModule *)((uintptr_t)module & ~(uintptr_t)1);
    return u32(m, (uintptr_t)resource - 1 + 4);
}

EXPORT void *LoadResource(void *module, void *resource)
{
    if (!((uintptr_t)module & 1) || !resource) return NULL;
    const DataModule *m = (DataModule *)((uintptr_t)module & ~(uintptr_t)1);
    size_t offset = rva_to_offset(m, u32(m, (uintptr_t)resource - 1));
    uint32_t size = u32(m, (uintptr_t)resource - 1 + 4);
    return offset && offset + size <= m->size ? m->data + offset : NULL;
}

EXPORT void *LockResource(void *data)
{
    return data;
}
