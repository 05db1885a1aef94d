/*
 * Stand-in for the native anti-malware engine WAMSDK.dll, which cannot be had here.
 *
 * gcc builds it into libWAMSDK.so, the name Mono loads for DllImport("WAMSDK.dll"). It exports
 * only the entry points that 001_TORRARELSDK/src/SDKMethods.cs and
 * 002_TORRARELMaint/src/NativeSdkAdapter.cs call, with their signatures (stdcall is the plain C
 * convention on Linux). Its one signature is the EICAR anti-malware test string. Its state lives
 * in a folder, $WAMSDK_STATE_DIR or else $HOME/.wamsdk, so that separate processes share it:
 *   quarantine/<name>.dat  quarantined file, its bytes XOR-ed so that it is harmless
 *   quarantine/<name>.inf  original path, detection, date, MD5, size, source, file type
 *   exclusions             "P<tab>path" (path exclusion) or "H<tab>md5<tab>path" (detection)
 *   realtime               present while real-time protection is on
 *   driver                 written by InstallSDK; its SHA-256 and version line are the driver's
 * A quick scan and the real-time watch cover $WAMSDK_QUICK_PATHS (folders joined by ':'), or
 * else ~/Desktop, ~/Downloads and ~/Documents. A full scan covers "/".
 * Strings: LPWStr and Unicode struct strings are UTF-16; CharSet.Auto strings are UTF-8 under Mono.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <pthread.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <time.h>
#include <uchar.h>
#include <unistd.h>
#include <openssl/evp.h>

#define EXPORT __attribute__((visibility("default")))
typedef int BOOL;
typedef char16_t WCHAR;

/* The numbers declared in 001_TORRARELSDK/src/SDKMethods.cs. */
enum { SCAN_NOT_STARTED, SCAN_ENUMERATING, SCAN_SCANNING, SCAN_FINISHED, SCAN_STOPPED, SCAN_FAILED };
enum { FILE_CLEAN, FILE_MALWARE, FILE_SUSPICIOUS, FILE_INFECTED, FILE_FAILED };
enum { DETECTION_BROWSER, DETECTION_HEUR, DETECTION_FILE, DETECTION_APP_BLOCK };
enum { CLEAN_SUCCESS, CLEAN_REBOOT_REQUIRED, CLEAN_FAILED };
enum { FULL_SCAN, SMART_SCAN, CUSTOM_SCAN, REALTIME_SCAN };

#pragma pack(push, 1)
typedef struct { WCHAR Name[520], Path[520], Detection[260]; uint32_t DateTime; } QUARANTINE_ITEM;
typedef struct { WCHAR MD5[260], Publisher[520]; uint32_t Size, Source, FileType; } QUARANTINE_EXTRA;
typedef struct { uint8_t UploadEnabled, LowPriorityEnabled; } SCAN_SETTINGS;
typedef struct { WCHAR Path[520]; } EXCLUSION_ITEM;
typedef struct { uint32_t SDKVersion, EngineVersion; } VERSIONS;
#pragma pack(pop)

typedef void (*ScanCallback)(uint32_t status, const WCHAR *path, uint32_t total, uint32_t scanned,
    float percentage, uint32_t clean, uint32_t malware, uint32_t startTime, uint32_t duration);
typedef void (*DetectionCallback)(uint32_t id, const WCHAR *path, uint32_t fileType,
    const WCHAR *md5, const WCHAR *detection, uint32_t source);
typedef void (*ExceptionCallback)(const WCHAR *message);

#define SDK_VERSION 1
#define ENGINE_VERSION 1
#define DRIVER_VERSION "1.0.0.0"
#define DETECTION_NAME "EICAR-Test-File"

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int initialized;
static volatile int stopScan;
static ExceptionCallback onException;
static char eicar[80];
static size_t eicarLength;

/* Detections of this process, found by id for clean, quarantine and exclusion. */
typedef struct { uint32_t id; char *path; char md5[33]; } detection_t;
static detection_t *detections;
static size_t detectionCount;

static pthread_t rtThread;
static volatile int rtRunning, rtStop;
static DetectionCallback rtCallback;

__attribute__((constructor)) static void build_signature(void)
{
    /* Joined at load time so that no file holds the test string whole. */
    strcpy(eicar, "X5O!P%@AP[4\\PZX54(P^)7CC)7}$EICAR");
    strcat(eicar, "-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*");
    eicarLength = strlen(eicar);
}

/* ---- strings ---- */

static WCHAR *to_utf16(const char *s, WCHAR *out, size_t cap)
{
    size_t n = 0;
    const unsigned char *p = (const unsigned char *)(s ? s : "");
    while (*p && n + 2 < cap)
    {
        uint32_t c = *p++;
        int extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= extra ? 0x3F >> extra : 0x7F;
        while (extra-- && (*p & 0xC0) == 0x80) c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) { c -= 0x10000; out[n++] = 0xD800 | (c >> 10); c = 0xDC00 | (c & 0x3FF); }
        out[n++] = (WCHAR)c;
    }
    out[n] = 0;
    return out;
}

static WCHAR *dup_utf16(const char *s)
{
    size_t cap = (s ? strlen(s) : 0) + 2;
    return to_utf16(s, malloc(cap * sizeof(WCHAR)), cap);
}

static char *dup_utf8(const WCHAR *w)
{
    size_t n = 0, len = 0;
    if (!w) return NULL;
    while (w[len]) len++;
    char *out = malloc(len * 3 + 1);
    for (size_t i = 0; i < len; i++)
    {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < len)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) out[n++] = c;
        else if (c < 0x800) { out[n++] = 0xC0 | c >> 6; out[n++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[n++] = 0xE0 | c >> 12; out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xF0 | c >> 18; out[n++] = 0x80 | (c >> 12 & 0x3F); out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
    return out;
}

static void report(const char *what, const char *path)
{
    char message[1200];
    WCHAR wide[1200];
    snprintf(message, sizeof message, "%s: %s (%s)", what, path, strerror(errno));
    if (onException) onException(to_utf16(message, wide, 1200));
}

/* ---- state folder ---- */

static void state_path(char *out, size_t cap, const char *name)
{
    const char *dir = getenv("WAMSDK_STATE_DIR");
    if (dir && *dir) snprintf(out, cap, "%s/%s", dir, name);
    else snprintf(out, cap, "%s/.wamsdk/%s", getenv("HOME") ? getenv("HOME") : "/tmp", name);
}

static int make_dirs(char *path)
{
    for (char *p = path + 1; *p; p++)
    {
        if (*p != '/') continue;
        *p = 0;
        int failed = mkdir(path, 0700) && errno != EEXIST;
        *p = '/';
        if (failed) return 0;
    }
    return 1;
}

static int ensure_state(void)
{
    char path[4096];
    state_path(path, sizeof path, "quarantine/");
    return make_dirs(path);
}

static int file_digest(const char *path, const EVP_MD *type, char *hex)
{
    unsigned char buffer[65536], digest[EVP_MAX_MD_SIZE];
    unsigned int length = 0;
    size_t n;
    FILE *file = fopen(path, "rb");
    if (!file) return 0;
    EVP_MD_CTX *context = EVP_MD_CTX_new();
    EVP_DigestInit_ex(context, type, NULL);
    while ((n = fread(buffer, 1, sizeof buffer, file)) > 0) EVP_DigestUpdate(context, buffer, n);
    EVP_DigestFinal_ex(context, digest, &length);
    EVP_MD_CTX_free(context);
    fclose(file);
    for (unsigned int i = 0; i < length; i++) sprintf(hex + i * 2, "%02x", digest[i]);
    return 1;
}

/* ---- exclusions ---- */

typedef struct { char kind; char md5[33]; char *path; } exclusion_t;

static size_t load_exclusions(exclusion_t **list)
{
    char path[4096], line[4200];
    size_t count = 0;
    *list = NULL;
    state_path(path, sizeof path, "exclusions");
    FILE *file = fopen(path, "r");
    if (!file) return 0;
    while (fgets(line, sizeof line, file))
    {
        line[strcspn(line, "\n")] = 0;
        char *value = strchr(line, '\t');
        if (!value) continue;
        *list = realloc(*list, (count + 1) * sizeof **list);
        exclusion_t *item = &(*list)[count++];
        item->kind = line[0];
        item->md5[0] = 0;
        if (item->kind == 'H')
        {
            snprintf(item->md5, sizeof item->md5, "%.32s", value + 1);
            value = strchr(value + 1, '\t');
        }
        item->path = strdup(value ? value + 1 : "");
    }
    fclose(file);
    return count;
}

static void free_exclusions(exclusion_t *list, size_t count)
{
    for (size_t i = 0; i < count; i++) free(list[i].path);
    free(list);
}

static int path_excluded(const exclusion_t *list, size_t count, const char *path)
{
    for (size_t i = 0; i < count; i++)
    {
        size_t n = strlen(list[i].path);
        if (list[i].kind == 'P' && n && strncmp(path, list[i].path, n) == 0
            && (path[n] == 0 || path[n] == '/' || list[i].path[n - 1] == '/'))
            return 1;
    }
    return 0;
}

static int hash_excluded(const exclusion_t *list, size_t count, const char *md5)
{
    for (size_t i = 0; i < count; i++)
        if (list[i].kind == 'H' && strcmp(list[i].md5, md5) == 0) return 1;
    return 0;
}

static BOOL append_exclusion(const char *line)
{
    char path[4096];
    pthread_mutex_lock(&lock);
    ensure_state();
    state_path(path, sizeof path, "exclusions");
    FILE *file = fopen(path, "a");
    int ok = file && fprintf(file, "%s\n", line) > 0;
    if (file) fclose(file);
    pthread_mutex_unlock(&lock);
    return ok;
}

/* ---- scanning ---- */

typedef struct { char **items; size_t count; } file_list_t;

static void walk(const char *path, const exclusion_t *ex, size_t exCount, file_list_t *out,
    const volatile int *stop)
{
    static const char *skipped[] = { "/proc", "/sys", "/dev", "/run" };
    struct stat st;
    if (*stop || path_excluded(ex, exCount, path) || lstat(path, &st)) return;
    if (S_ISREG(st.st_mode))
    {
        out->items = realloc(out->items, (out->count + 1) * sizeof(char *));
        out->items[out->count++] = strdup(path);
        return;
    }
    if (!S_ISDIR(st.st_mode)) return;
    for (size_t i = 0; i < sizeof skipped / sizeof *skipped; i++)
        if (strcmp(path, skipped[i]) == 0) return;
    DIR *dir = opendir(path);
    struct dirent *entry;
    if (!dir) return;
    while ((entry = readdir(dir)) && !*stop)
    {
        if (strcmp(entry->d_name, ".") == 0 || strcmp(entry->d_name, "..") == 0) continue;
        char *child;
        if (asprintf(&child, "%s%s%s", path, path[strlen(path) - 1] == '/' ? "" : "/", entry->d_name) < 0) break;
        walk(child, ex, exCount, out, stop);
        free(child);
    }
    closedir(dir);
}

static void free_list(file_list_t *list)
{
    for (size_t i = 0; i < list->count; i++) free(list->items[i]);
    free(list->items);
}

/* 1 when the file holds the test string, 0 when it does not, -1 when it cannot be read. */
static int file_infected(const char *path)
{
    char buffer[65536 + 128];
    size_t kept = 0, n;
    int hit = 0;
    FILE *file = fopen(path, "rb");
    if (!file) return -1;
    while (!hit && (n = fread(buffer + kept, 1, 65536, file)) > 0)
    {
        size_t length = kept + n;
        hit = memmem(buffer, length, eicar, eicarLength) != NULL;
        kept = length < eicarLength - 1 ? length : eicarLength - 1;
        memmove(buffer, buffer + length - kept, kept);
    }
    int failed = ferror(file);
    fclose(file);
    return hit ? 1 : failed ? -1 : 0;
}

static uint32_t add_detection(const char *path, const char *md5)
{
    pthread_mutex_lock(&lock);
    detections = realloc(detections, (detectionCount + 1) * sizeof *detections);
    detection_t *item = &detections[detectionCount++];
    item->id = (uint32_t)detectionCount;
    item->path = strdup(path);
    strcpy(item->md5, md5);
    pthread_mutex_unlock(&lock);
    return item->id;
}

static detection_t *find_detection(uint32_t id)
{
    if (id == 0 || id > detectionCount) { errno = ENOENT; return NULL; }
    return &detections[id - 1];
}

static void notify_detection(DetectionCallback callback, uint32_t id, const char *path,
    uint32_t fileType, const char *md5, const char *name)
{
    WCHAR *wPath = dup_utf16(path), *wMd5 = dup_utf16(md5), *wName = dup_utf16(name);
    callback(id, wPath, fileType, wMd5, wName, DETECTION_FILE);
    free(wPath); free(wMd5); free(wName);
}

static void run_scan(char **roots, int rootCount, ScanCallback onScan, DetectionCallback onDetection)
{
    exclusion_t *ex;
    size_t exCount = load_exclusions(&ex);
    file_list_t files = { 0 };
    uint32_t start = (uint32_t)time(NULL), scanned = 0, clean = 0, malware = 0;
    float percentage = 0;

    stopScan = 0;
    onScan(SCAN_ENUMERATING, NULL, 0, 0, 0, 0, 0, start, 0);
    for (int i = 0; i < rootCount; i++)
    {
        size_t n = strlen(roots[i]);
        while (n > 1 && roots[i][n - 1] == '/') roots[i][--n] = 0;
        walk(roots[i], ex, exCount, &files, &stopScan);
    }
    for (size_t i = 0; i < files.count && !stopScan; i++)
    {
        const char *path = files.items[i];
        const char *name = strrchr(path, '/') ? strrchr(path, '/') + 1 : path;
        char md5[33] = "";
        int state = file_infected(path);
        if (state == 1 && file_digest(path, EVP_md5(), md5) && !hash_excluded(ex, exCount, md5))
        {
            malware++;
            notify_detection(onDetection, add_detection(path, md5), path, FILE_MALWARE, md5, DETECTION_NAME);
        }
        else if (state < 0)
            notify_detection(onDetection, 0, path, FILE_FAILED, "", name);
        else
            clean++;
        scanned++;
        percentage = 100.0f * scanned / files.count;
        WCHAR *wPath = dup_utf16(path);
        onScan(SCAN_SCANNING, wPath, files.count, scanned, percentage, clean, malware, start,
            (uint32_t)time(NULL) - start);
        free(wPath);
    }
    onScan(stopScan ? SCAN_STOPPED : SCAN_FINISHED, NULL, files.count, scanned,
        files.count ? percentage : 100.0f, clean, malware, start, (uint32_t)time(NULL) - start);
    free_list(&files);
    free_exclusions(ex, exCount);
}

/* Folders of a quick scan and of the real-time watch. */
static int quick_folders(char ***folders)
{
    const char *home = getenv("HOME") ? getenv("HOME") : "/tmp";
    const char *list = getenv("WAMSDK_QUICK_PATHS");
    char *joined, *saved = NULL;
    int count = 0;
    if (list && *list) joined = strdup(list);
    else if (asprintf(&joined, "%s/Desktop:%s/Downloads:%s/Documents", home, home, home) < 0) return 0;
    *folders = NULL;
    for (char *part = strtok_r(joined, ":", &saved); part; part = strtok_r(NULL, ":", &saved))
    {
        *folders = realloc(*folders, (count + 1) * sizeof(char *));
        (*folders)[count++] = strdup(part);
    }
    free(joined);
    return count;
}

/* ---- quarantine ---- */

typedef struct { char path[4096], detection[520], md5[260]; uint32_t date, size, source, fileType; } quarantine_info_t;

static int read_info(const char *name, quarantine_info_t *info)
{
    char path[4096], relative[1200];
    snprintf(relative, sizeof relative, "quarantine/%s.inf", name);
    state_path(path, sizeof path, relative);
    FILE *file = fopen(path, "r");
    if (!file) return 0;
    int ok = fscanf(file, "%4095[^\n]\n%519[^\n]\n%u\n%259[^\n]\n%u\n%u\n%u", info->path, info->detection,
        &info->date, info->md5, &info->size, &info->source, &info->fileType) == 7;
    fclose(file);
    if (!ok) errno = EINVAL;
    return ok;
}

/* Copies a file XOR-ed byte by byte, which both hides and restores quarantined content. */
static int copy_xor(const char *from, const char *to, const char *mode)
{
    unsigned char buffer[65536];
    size_t n;
    int ok = 1;
    FILE *in = fopen(from, "rb");
    if (!in) return 0;
    FILE *out = fopen(to, mode);
    if (!out) { fclose(in); return 0; }
    while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
    {
        for (size_t i = 0; i < n; i++) buffer[i] ^= 0xA5;
        ok = ok && fwrite(buffer, 1, n, out) == n;
    }
    ok = ok && !ferror(in);
    fclose(in);
    if (fclose(out)) ok = 0;
    if (!ok) unlink(to);
    return ok;
}

static int quarantine_file(const char *path, const char *md5)
{
    char data[4096], info[4096], relative[200];
    struct stat st;
    static unsigned sequence;
    if (stat(path, &st) || !ensure_state()) return 0;
    pthread_mutex_lock(&lock);
    snprintf(relative, sizeof relative, "quarantine/Q%lx-%d-%u", (long)time(NULL), (int)getpid(), ++sequence);
    pthread_mutex_unlock(&lock);
    state_path(data, sizeof data, relative);
    strcat(strcpy(info, data), ".inf");
    strcat(data, ".dat");
    if (!copy_xor(path, data, "wb")) return 0;
    FILE *file = fopen(info, "w");
    int ok = file && fprintf(file, "%s\n%s\n%u\n%s\n%u\n%u\n%u\n", path, DETECTION_NAME,
        (uint32_t)time(NULL), md5, (uint32_t)st.st_size, DETECTION_FILE, FILE_MALWARE) > 0;
    if (file && fclose(file)) ok = 0;
    if (!ok || unlink(path))
    {
        int error = errno;
        unlink(data); unlink(info);
        errno = error;
        return 0;
    }
    return 1;
}

/* ---- real-time ---- */

typedef struct { char *path; time_t mtime; off_t size; } seen_t;

static void *watch_folders(void *unused)
{
    seen_t *seen = NULL;
    size_t seenCount = 0;
    int first = 1;
    while (!rtStop)
    {
        char **folders = NULL;
        int folderCount = quick_folders(&folders);
        exclusion_t *ex;
        size_t exCount = load_exclusions(&ex);
        file_list_t files = { 0 };
        for (int i = 0; i < folderCount; i++) { walk(folders[i], ex, exCount, &files, &rtStop); free(folders[i]); }
        free(folders);
        seen_t *now = calloc(files.count + 1, sizeof *now);
        for (size_t i = 0; i < files.count; i++)
        {
            struct stat st;
            const char *path = files.items[i];
            size_t j = 0;
            if (stat(path, &st)) continue;
            now[i] = (seen_t){ strdup(path), st.st_mtime, st.st_size };
            while (j < seenCount && strcmp(seen[j].path, path) != 0) j++;
            if (first || (j < seenCount && seen[j].mtime == st.st_mtime && seen[j].size == st.st_size))
                continue;
            char md5[33] = "";
            if (file_infected(path) == 1 && file_digest(path, EVP_md5(), md5) && !hash_excluded(ex, exCount, md5))
            {
                uint32_t id = add_detection(path, md5);
                if (!quarantine_file(path, md5)) report("Real-time quarantine failed", path);
                if (rtCallback) notify_detection(rtCallback, id, path, FILE_MALWARE, md5, DETECTION_NAME);
            }
        }
        for (size_t j = 0; j < seenCount; j++) free(seen[j].path);
        free(seen);
        seen = now;
        seenCount = files.count;
        first = 0;
        free_list(&files);
        free_exclusions(ex, exCount);
        for (int i = 0; i < 10 && !rtStop; i++) usleep(100000);
    }
    for (size_t j = 0; j < seenCount; j++) free(seen[j].path);
    free(seen);
    return unused;
}

static void stop_watch(void)
{
    if (!rtRunning) return;
    rtStop = 1;
    pthread_join(rtThread, NULL);
    rtRunning = 0;
}

/* ---- exports ---- */

EXPORT BOOL InstallSDK(void)
{
    char path[4096];
    if (!ensure_state()) return 0;
    state_path(path, sizeof path, "driver");
    FILE *file = fopen(path, "w");
    if (!file) return 0;
    fprintf(file, "WAMSDK stand-in driver\nversion=%s\n", DRIVER_VERSION);
    return fclose(file) == 0;
}

EXPORT void UninstallSDK(void)
{
    char path[4096];
    stop_watch();
    state_path(path, sizeof path, "driver");
    unlink(path);
    state_path(path, sizeof path, "realtime");
    unlink(path);
}

EXPORT BOOL InitSDK(void)
{
    initialized = ensure_state();
    return initialized;
}

EXPORT BOOL IsInitialized(void)
{
    return initialized;
}

EXPORT void DestroySDK(void)
{
    stop_watch();
    initialized = 0;
}

EXPORT VERSIONS GetSDKVersion(void)
{
    return (VERSIONS){ SDK_VERSION, ENGINE_VERSION };
}

static void *reap(void *pid)
{
    waitpid((pid_t)(intptr_t)pid, NULL, 0);
    return NULL;
}

/* As a process that cannot be created, a program that cannot be run here (such as a downloaded file
 * with no run bit) fails at once, so that the caller's own fallback starts it. */
EXPORT BOOL RunAsUser(const WCHAR *commandLine)
{
    char *command = dup_utf8(commandLine);
    char *program = command ? strndup(command, strcspn(command, " \t")) : NULL;
    char *argv[] = { "sh", "-c", command, NULL };
    pid_t pid;
    pthread_t waiter;
    int error = !command ? EINVAL : access(program, X_OK) ? errno : posix_spawn(&pid, "/bin/sh", NULL, NULL, argv, environ);
    free(program);
    free(command);
    if (error) { errno = error; return 0; }
    if (pthread_create(&waiter, NULL, reap, (void *)(intptr_t)pid) == 0) pthread_detach(waiter);
    return 1;
}

EXPORT void SetSDKExceptionHandler(ExceptionCallback callback)
{
    onException = callback;
}

/* The engine's cloud and network settings: nothing here uploads or goes through a proxy. */
EXPORT BOOL SetSDKSettings(const void *value)
{
    return 1;
}

EXPORT BOOL StartScan(int type, SCAN_SETTINGS unused, ScanCallback onScan, DetectionCallback onDetection)
{
    char **folders = NULL;
    int count = 1;
    if (!initialized) { errno = EPERM; return 0; }
    if (type == FULL_SCAN) { folders = malloc(sizeof(char *)); folders[0] = strdup("/"); }
    else count = quick_folders(&folders);
    run_scan(folders, count, onScan, onDetection);
    for (int i = 0; i < count; i++) free(folders[i]);
    free(folders);
    return 1;
}

EXPORT BOOL StartPathScan(const char **paths, int count, SCAN_SETTINGS unused,
    ScanCallback onScan, DetectionCallback onDetection)
{
    if (!initialized) { errno = EPERM; return 0; }
    char **roots = malloc((count + 1) * sizeof(char *));
    for (int i = 0; i < count; i++) roots[i] = strdup(paths[i] ? paths[i] : "");
    run_scan(roots, count, onScan, onDetection);
    for (int i = 0; i < count; i++) free(roots[i]);
    free(roots);
    return 1;
}

EXPORT void StopScan(void)
{
    stopScan = 1;
}

EXPORT int CleanThreat(uint32_t id)
{
    pthread_mutex_lock(&lock);
    detection_t *item = find_detection(id);
    int result = item && unlink(item->path) == 0 ? CLEAN_SUCCESS : CLEAN_FAILED;
    pthread_mutex_unlock(&lock);
    return result;
}

EXPORT BOOL AddExclusion(uint32_t id)
{
    char line[4200];
    pthread_mutex_lock(&lock);
    detection_t *item = find_detection(id);
    if (item) snprintf(line, sizeof line, "H\t%s\t%s", item->md5, item->path);
    pthread_mutex_unlock(&lock);
    return item && append_exclusion(line);
}

EXPORT BOOL AddExclusionPath(const WCHAR *path)
{
    char *value = dup_utf8(path), line[4200];
    BOOL ok = value && snprintf(line, sizeof line, "P\t%s", value) > 0 && append_exclusion(line);
    free(value);
    return ok;
}

EXPORT BOOL RemoveExclusionPath(const WCHAR *path)
{
    char file[4096], *value = dup_utf8(path);
    exclusion_t *list;
    int removed = 0;
    pthread_mutex_lock(&lock);
    size_t count = load_exclusions(&list);
    state_path(file, sizeof file, "exclusions");
    FILE *out = value ? fopen(file, "w") : NULL;
    for (size_t i = 0; out && i < count; i++)
    {
        if (strcmp(list[i].path, value) == 0) { removed = 1; continue; }
        if (list[i].kind == 'H') fprintf(out, "H\t%s\t%s\n", list[i].md5, list[i].path);
        else fprintf(out, "P\t%s\n", list[i].path);
    }
    if (out) fclose(out);
    pthread_mutex_unlock(&lock);
    free_exclusions(list, count);
    free(value);
    if (!removed) errno = ENOENT;
    return removed;
}

EXPORT BOOL ListExclusions(EXCLUSION_ITEM *items, uint32_t *length)
{
    exclusion_t *list;
    size_t total = load_exclusions(&list), count = items && total > *length ? *length : total;
    for (size_t i = 0; items && i < count; i++) to_utf16(list[i].path, items[i].Path, 520);
    *length = (uint32_t)count;
    free_exclusions(list, total);
    return 1;
}

EXPORT int AddQuarantine(uint32_t id)
{
    char path[4096], md5[33];
    pthread_mutex_lock(&lock);
    detection_t *item = find_detection(id);
    if (item) { snprintf(path, sizeof path, "%s", item->path); strcpy(md5, item->md5); }
    pthread_mutex_unlock(&lock);
    if (!item) return CLEAN_FAILED;
    if (quarantine_file(path, md5)) return CLEAN_SUCCESS;
    report("Quarantine failed", path);
    return CLEAN_FAILED;
}

static BOOL take_out_of_quarantine(const WCHAR *wideName, int restore)
{
    char *name = dup_utf8(wideName), data[4096], info[4096], relative[1200];
    quarantine_info_t item;
    int ok = name && read_info(name, &item);
    if (ok)
    {
        snprintf(relative, sizeof relative, "quarantine/%s.dat", name);
        state_path(data, sizeof data, relative);
        strcpy(info, data);
        strcpy(info + strlen(info) - 3, "inf");
        ok = (!restore || copy_xor(data, item.path, "wbx")) && unlink(data) == 0 && unlink(info) == 0;
    }
    free(name);
    return ok;
}

EXPORT BOOL RestoreQuarantine(const WCHAR *name)
{
    return take_out_of_quarantine(name, 1);
}

EXPORT BOOL DeleteQuarantine(const WCHAR *name)
{
    return take_out_of_quarantine(name, 0);
}

EXPORT BOOL ListQuarantines(QUARANTINE_ITEM *items, uint32_t *length)
{
    char folder[4096];
    struct dirent **entries;
    uint32_t count = 0;
    state_path(folder, sizeof folder, "quarantine");
    int n = scandir(folder, &entries, NULL, alphasort);
    for (int i = 0; i < n; i++)
    {
        char *name = entries[i]->d_name;
        size_t len = strlen(name);
        quarantine_info_t info;
        if (len > 4 && strcmp(name + len - 4, ".inf") == 0 && (name[len - 4] = 0, read_info(name, &info)))
        {
            if (items && count < *length)
            {
                to_utf16(name, items[count].Name, 520);
                to_utf16(info.path, items[count].Path, 520);
                to_utf16(info.detection, items[count].Detection, 260);
                items[count].DateTime = info.date;
            }
            if (!items || count < *length) count++;
        }
        free(entries[i]);
    }
    if (n >= 0) free(entries);
    *length = count;
    return 1;
}

EXPORT BOOL GetQuarantineItemExtraData(const char *name, QUARANTINE_EXTRA *extra)
{
    quarantine_info_t info;
    if (!name || !read_info(name, &info)) return 0;
    to_utf16(info.md5, extra->MD5, 260);
    to_utf16("", extra->Publisher, 520);
    extra->Size = info.size;
    extra->Source = info.source;
    extra->FileType = info.fileType;
    return 1;
}

EXPORT BOOL IsRealTimeEnabled(void)
{
    char path[4096];
    state_path(path, sizeof path, "realtime");
    return access(path, F_OK) == 0;
}

EXPORT BOOL EnableRealTime(DetectionCallback callback)
{
    char path[4096];
    if (!initialized) { errno = EPERM; return 0; }
    state_path(path, sizeof path, "realtime");
    FILE *file = fopen(path, "w");
    if (!file || fclose(file)) return 0;
    rtCallback = callback;
    if (rtRunning) return 1;
    rtStop = 0;
    rtRunning = pthread_create(&rtThread, NULL, watch_folders, NULL) == 0;
    return rtRunning;
}

EXPORT void DisableRealTime(void)
{
    char path[4096];
    stop_watch();
    state_path(path, sizeof path, "realtime");
    unlink(path);
}

static const WCHAR *driver_answer(int hash)
{
    static WCHAR answer[128];
    char path[4096], line[128], value[65] = "";
    state_path(path, sizeof path, "driver");
    if (hash) { if (!file_digest(path, EVP_sha256(), value)) return NULL; }
    else
    {
        FILE *file = fopen(path, "r");
        if (!file) return NULL;
        while (fgets(line, sizeof line, file))
            if (sscanf(line, "version=%64s", value) == 1) break;
        fclose(file);
    }
    return *value ? to_utf16(value, answer, 128) : NULL;
}

EXPORT const WCHAR *GetDriverSHA256(void)
{
    return driver_answer(1);
}

EXPORT const WCHAR *GetDriverVersion(void)
{
    return driver_answer(0);
}
