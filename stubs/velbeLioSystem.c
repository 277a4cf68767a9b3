/*
 * velbeLioSystem.c -- a stand-in for the velbeLio system device host.
 *
 * This is NOT a device driver and talks to no hardware. It is a small plain
 * library that answers the native calls src/velbeLioData/velbeLioSystem.cs
 * imports, so that the program and its tests can run on a machine without the
 * velbeLio system. It is built (gcc -shared -fPIC) into the program's output
 * folder under the file name Mono loads for the import in
 * src/velbeLioData/velbeLioSystem.cs.
 *
 * What it does:
 *   DLL_Startup      keeps the four callbacks, answers DLL_OK.
 *   DLL_Shutdown     prints that it was called, forgets callbacks and servers.
 *   DLL_GetVersion   copies the version text (env VELBELIO_STUB_VERSION, else
 *                    "1.1.2.8 Final (2007-10-10) Retail").
 *   DLL_FindServers  reads the devices file (env VELBELIO_STUB_DEVICES, else
 *                    the path compiled in as VELBELIO_STUB_DEVICES_DEFAULT):
 *                    one registration script per non-empty line, server IDs
 *                    1, 2, ... in line order; calls server-found once per line.
 *                    Then, until DLL_Shutdown, it reads that file again about
 *                    twice a second, as its model of what is plugged in: a
 *                    line gone prints "lost server <id>" and calls
 *                    server-lost (that ID is unknown from then on); a new
 *                    line gets the next unused ID, prints "found server <id>"
 *                    and calls server-found. Lines that stay keep their IDs.
 *                    While the file cannot be read, nothing changes.
 *   DLL_SendData     unknown id -> DLL_ERROR_UNKNOWN_ID. Otherwise prints
 *                    "server <id> <ControlType> <hex bytes>" and, for
 *                    GetRegistration, also prints
 *                    "registration from server <id>: <script>" and calls
 *                    function-received with that server's script.
 *   DLL_SendScript   prints the script.   DLL_StopScript  prints that it stopped.
 * While env VELBELIO_STUB_FAIL holds a status number other than 0, DLL_SendData
 * (to a known id), DLL_SendScript and DLL_StopScript answer that status and
 * print "failed send to server <id>: <status>", "failed script send: <status>"
 * or "failed script stop: <status>" instead.
 * Every call but DLL_Shutdown answers DLL_ERROR_NOT_INITIALISED before
 * DLL_Startup (and after DLL_Shutdown).
 *
 * Output: one line per event to standard output (flushed after every line),
 * or appended to the file named by env VELBELIO_STUB_LOG when that is set.
 * Problems reading the devices file go to standard error.
 *
 * Threads: the program calls in from several threads (a message thread and
 * one thread per server), so the shared state sits behind one mutex. The
 * callbacks are called on the calling thread (the watch thread for a device
 * unplugged or plugged in later), outside the mutex; the managed side copies
 * the data and posts it to its own message thread.
 */

#define _POSIX_C_SOURCE 200809L

#include <ctype.h>
#include <errno.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#ifndef VELBELIO_STUB_DEVICES_DEFAULT
/* The build passes the absolute path of stubs/devices.txt as a string literal. */
#define VELBELIO_STUB_DEVICES_DEFAULT "devices.txt"
#endif

#define VELBELIO_STUB_VERSION_DEFAULT "1.1.2.8 Final (2007-10-10) Retail"

#define EXPORT __attribute__((visibility("default")))

/* Same order as velbeLioSystem.DLL_CallStatus: the numbers are the contract. */
typedef enum {
    DLL_OK = 0,
    DLL_ERROR_DLL_NOT_FOUND = 1,
    DLL_ERROR_NOT_INITIALISED = 2,
    DLL_ERROR_CREATE_CONTROLLER_FAILED = 3,
    DLL_ERROR_FIND_SERVERS_FAILED = 4,
    DLL_ERROR_INIT_FAILED = 5,
    DLL_ERROR_UNKNOWN_ID = 6,
    DLL_ERROR_SEND_FAILED = 7,
    DLL_ERROR_NOT_CONNECTED = 8,
    DLL_ERROR_CREATE_APPLICATION_FAILED = 9,
    DLL_ERROR_CREATE_ENGINE_CLIENT_FAILED = 10
} DLL_CallStatus;

/* The managed delegates carry no calling-convention attribute: platform default. */
typedef void (*ServerFoundCallback)(int id);
typedef void (*ServerLostCallback)(int id);
typedef void (*FunctionReceivedCallback)(int id, const void *data, int dataLength);
typedef void (*DebugDataCallback)(const void *data, int dataLength);

static pthread_mutex_t state_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_mutex_t output_lock = PTHREAD_MUTEX_INITIALIZER;

static int initialised = 0;
static ServerFoundCallback server_found_cb = NULL;
static ServerLostCallback server_lost_cb = NULL;
static FunctionReceivedCallback function_received_cb = NULL;
static DebugDataCallback debug_data_cb = NULL;

/* Registration script of server i+1 is scripts[i]; NULL once that server is
 * lost. script_count is the highest ID handed out. */
static char **scripts = NULL;
static int script_count = 0;

/* The devices file that DLL_FindServers read, and the thread that watches it. */
static char *devices_path = NULL;
static pthread_t watch_thread;
static int watching = 0;
static int watch_stop = 0;
static pthread_cond_t watch_wake = PTHREAD_COND_INITIALIZER;

/* ------------------------------------------------------------------ */
/* Output                                                              */
/* ------------------------------------------------------------------ */

/* Writes one line (a newline is added) to the log file or standard output. */
static void out_line(const char *format, ...)
{
    va_list args;
    const char *log_path = getenv("VELBELIO_STUB_LOG");
    FILE *out = stdout;

    pthread_mutex_lock(&output_lock);
    if (log_path != NULL && log_path[0] != '\0') {
        out = fopen(log_path, "a");
        if (out == NULL) {
            fprintf(stderr, "velbeLio stand-in: cannot open log file '%s': %s; writing to standard output.\n",
                    log_path, strerror(errno));
            out = stdout;
        }
    }
    va_start(args, format);
    vfprintf(out, format, args);
    va_end(args);
    fputc('\n', out);
    if (out == stdout) {
        fflush(stdout);
    } else {
        fclose(out);
    }
    pthread_mutex_unlock(&output_lock);
}

/* Returns a malloc'd copy of text[0..len) with control characters escaped, so
 * that it fits on one output line. */
static char *escape_text(const char *text, size_t len)
{
    char *result = malloc(len * 4 + 1);
    size_t i, o = 0;
    if (result == NULL) {
        return NULL;
    }
    for (i = 0; i < len; i++) {
        unsigned char c = (unsigned char)text[i];
        if (c == '\n') {
            result[o++] = '\\'; result[o++] = 'n';
        } else if (c == '\r') {
            result[o++] = '\\'; result[o++] = 'r';
        } else if (c == '\t') {
            result[o++] = '\\'; result[o++] = 't';
        } else if (c == '\\') {
            result[o++] = '\\'; result[o++] = '\\';
        } else if (c < 0x20 || c == 0x7f) {
            o += (size_t)sprintf(result + o, "\\x%02x", c);
        } else {
            result[o++] = (char)c;
        }
    }
    result[o] = '\0';
    return result;
}

/* ------------------------------------------------------------------ */
/* Devices file                                                        */
/* ------------------------------------------------------------------ */

static void free_scripts(char **list, int count)
{
    int i;
    for (i = 0; i < count; i++) {
        free(list[i]);
    }
    free(list);
}

/* Reads the devices file: one script per non-empty line (a line of blanks
 * counts as empty; a trailing CR is dropped). Returns 0 on success, -1 when
 * the file cannot be read (nothing is returned then; the problem goes to
 * standard error when report is set). */
static int read_devices_file(const char *path, char ***out_list, int *out_count, int report)
{
    FILE *file = fopen(path, "r");
    char *line = NULL;
    size_t capacity = 0;
    ssize_t length;
    char **list = NULL;
    int count = 0;

    *out_list = NULL;
    *out_count = 0;
    if (file == NULL) {
        if (!report) {
            return -1;
        }
        fprintf(stderr, "velbeLio stand-in: cannot read devices file '%s': %s. No server found.\n",
                path, strerror(errno));
        return -1;
    }
    while ((length = getline(&line, &capacity, file)) != -1) {
        ssize_t start = 0;
        char **grown;
        while (length > 0 && (line[length - 1] == '\n' || line[length - 1] == '\r')) {
            line[--length] = '\0';
        }
        while (start < length && isspace((unsigned char)line[start])) {
            start++;
        }
        if (start == length) {
            continue;
        }
        grown = realloc(list, sizeof(char *) * (size_t)(count + 1));
        if (grown == NULL) {
            break;
        }
        list = grown;
        list[count] = strdup(line);
        if (list[count] == NULL) {
            break;
        }
        count++;
    }
    if (ferror(file)) {
        if (report) {
            fprintf(stderr, "velbeLio stand-in: error reading devices file '%s': %s. No server found.\n",
                    path, strerror(errno));
        }
        free(line);
        fclose(file);
        free_scripts(list, count);
        return -1;
    }
    free(line);
    fclose(file);
    *out_list = list;
    *out_count = count;
    return 0;
}

/* ------------------------------------------------------------------ */
/* Wire format                                                         */
/* ------------------------------------------------------------------ */

/* A command starts with a control section: uint16 tag 0, uint16 size 2,
 * uint16 control type, all little-endian. Returns the control type or -1. */
static int read_control_type(const unsigned char *data, int length)
{
    unsigned tag, size;
    if (data == NULL || length < 6) {
        return -1;
    }
    tag = (unsigned)data[0] | ((unsigned)data[1] << 8);
    size = (unsigned)data[2] | ((unsigned)data[3] << 8);
    if (tag != 0 || size != 2) {
        return -1;
    }
    return (int)((unsigned)data[4] | ((unsigned)data[5] << 8));
}

#define CONTROL_GET_REGISTRATION 5

static void control_type_name(int type, char *buffer, size_t size)
{
    static const char *const names[] = {
        "Stop", "Play_V1", "Set", "Get", "ResetToDefaults", "GetRegistration"
    };
    if (type < 0) {
        snprintf(buffer, size, "NoControlSection");
    } else if (type < (int)(sizeof names / sizeof names[0])) {
        snprintf(buffer, size, "%s", names[type]);
    } else {
        snprintf(buffer, size, "Unknown(%d)", type);
    }
}

/* ------------------------------------------------------------------ */
/* Watching the devices file                                           */
/* ------------------------------------------------------------------ */

/* Prints and reports the servers first .. first + count - 1 as found. */
static void report_found(ServerFoundCallback found, int first, int count)
{
    int id;
    for (id = first; id < first + count; id++) {
        out_line("found server %d", id);
        if (found != NULL) {
            found(id);
        }
    }
}

/* Compares the devices file with the servers: a server whose line is gone is
 * lost, a line that no server has becomes a new server. */
static void watch_once(void)
{
    char **lines = NULL;
    char *path, *matched = NULL;
    int *lost = NULL;
    int count = 0, lost_count = 0, first_new, new_count = 0, id, i;
    ServerFoundCallback found;
    ServerLostCallback lost_cb;

    pthread_mutex_lock(&state_lock);
    path = devices_path != NULL ? strdup(devices_path) : NULL;
    pthread_mutex_unlock(&state_lock);
    if (path == NULL || read_devices_file(path, &lines, &count, 0) != 0) {
        free(path);
        return;
    }
    free(path);

    pthread_mutex_lock(&state_lock);
    matched = calloc((size_t)count + 1, 1);
    lost = malloc(sizeof(int) * ((size_t)script_count + 1));
    if (!initialised || watch_stop || matched == NULL || lost == NULL) {
        pthread_mutex_unlock(&state_lock);
        free(matched);
        free(lost);
        free_scripts(lines, count);
        return;
    }
    for (id = 1; id <= script_count; id++) {
        if (scripts[id - 1] == NULL) {
            continue;
        }
        for (i = 0; i < count && (matched[i] || strcmp(lines[i], scripts[id - 1]) != 0); i++) {
        }
        if (i < count) {
            matched[i] = 1;
        } else {
            free(scripts[id - 1]);
            scripts[id - 1] = NULL;
            lost[lost_count++] = id;
        }
    }
    first_new = script_count + 1;
    for (i = 0; i < count; i++) {
        char **grown;
        if (matched[i]) {
            continue;
        }
        grown = realloc(scripts, sizeof(char *) * (size_t)(script_count + 1));
        if (grown == NULL) {
            break;
        }
        scripts = grown;
        scripts[script_count++] = lines[i];
        lines[i] = NULL;
        new_count++;
    }
    found = server_found_cb;
    lost_cb = server_lost_cb;
    pthread_mutex_unlock(&state_lock);
    free_scripts(lines, count);
    free(matched);

    for (i = 0; i < lost_count; i++) {
        out_line("lost server %d", lost[i]);
        if (lost_cb != NULL) {
            lost_cb(lost[i]);
        }
    }
    free(lost);
    report_found(found, first_new, new_count);
}

/* The watch thread: reads the devices file twice a second until DLL_Shutdown. */
static void *watch_devices(void *unused)
{
    struct timespec wake;

    (void)unused;
    for (;;) {
        pthread_mutex_lock(&state_lock);
        clock_gettime(CLOCK_REALTIME, &wake);
        wake.tv_nsec += 500000000L;
        if (wake.tv_nsec >= 1000000000L) {
            wake.tv_sec++;
            wake.tv_nsec -= 1000000000L;
        }
        while (!watch_stop && pthread_cond_timedwait(&watch_wake, &state_lock, &wake) != ETIMEDOUT) {
        }
        if (watch_stop) {
            pthread_mutex_unlock(&state_lock);
            return NULL;
        }
        pthread_mutex_unlock(&state_lock);
        watch_once();
    }
}

/* ------------------------------------------------------------------ */
/* Exports                                                             */
/* ------------------------------------------------------------------ */

EXPORT DLL_CallStatus DLL_Startup(ServerFoundCallback serverFound, ServerLostCallback serverLost,
                                  FunctionReceivedCallback functionReceived, DebugDataCallback debugData)
{
    pthread_mutex_lock(&state_lock);
    server_found_cb = serverFound;
    server_lost_cb = serverLost;
    function_received_cb = functionReceived;
    debug_data_cb = debugData;
    initialised = 1;
    pthread_mutex_unlock(&state_lock);
    out_line("startup");
    return DLL_OK;
}

EXPORT void DLL_Shutdown(void)
{
    char **old_scripts;
    int old_count, was_watching;

    pthread_mutex_lock(&state_lock);
    was_watching = watching;
    watching = 0;
    watch_stop = 1;
    pthread_cond_broadcast(&watch_wake);
    pthread_mutex_unlock(&state_lock);
    if (was_watching && !pthread_equal(watch_thread, pthread_self())) {
        pthread_join(watch_thread, NULL);
    }

    pthread_mutex_lock(&state_lock);
    initialised = 0;
    server_found_cb = NULL;
    server_lost_cb = NULL;
    function_received_cb = NULL;
    debug_data_cb = NULL;
    old_scripts = scripts;
    old_count = script_count;
    scripts = NULL;
    script_count = 0;
    free(devices_path);
    devices_path = NULL;
    pthread_mutex_unlock(&state_lock);
    free_scripts(old_scripts, old_count);
    out_line("shutdown");
}

/* The status that env VELBELIO_STUB_FAIL names, DLL_OK when it is unset. */
static DLL_CallStatus forced_status(void)
{
    const char *status = getenv("VELBELIO_STUB_FAIL");

    return status != NULL ? (DLL_CallStatus)atoi(status) : DLL_OK;
}

/* True between DLL_Startup and DLL_Shutdown. */
static int is_started(void)
{
    int started;

    pthread_mutex_lock(&state_lock);
    started = initialised;
    pthread_mutex_unlock(&state_lock);
    return started;
}

EXPORT DLL_CallStatus DLL_GetVersion(char *buffer, int maxChars)
{
    const char *version = getenv("VELBELIO_STUB_VERSION");

    if (!is_started()) {
        return DLL_ERROR_NOT_INITIALISED;
    }
    if (version == NULL) {
        version = VELBELIO_STUB_VERSION_DEFAULT;
    }
    if (buffer != NULL && maxChars > 0) {
        /* maxChars counts the terminating NUL as well. */
        snprintf(buffer, (size_t)maxChars, "%s", version);
    }
    return DLL_OK;
}

EXPORT DLL_CallStatus DLL_FindServers(void)
{
    const char *path = getenv("VELBELIO_STUB_DEVICES");
    char **new_scripts = NULL;
    char **old_scripts;
    int new_count = 0, old_count;
    ServerFoundCallback found;

    pthread_mutex_lock(&state_lock);
    if (!initialised) {
        pthread_mutex_unlock(&state_lock);
        return DLL_ERROR_NOT_INITIALISED;
    }
    pthread_mutex_unlock(&state_lock);

    if (path == NULL || path[0] == '\0') {
        path = VELBELIO_STUB_DEVICES_DEFAULT;
    }
    /* An unreadable file finds no server, but the search itself "started". */
    read_devices_file(path, &new_scripts, &new_count, 1);

    pthread_mutex_lock(&state_lock);
    old_scripts = scripts;
    old_count = script_count;
    scripts = new_scripts;
    script_count = new_count;
    found = server_found_cb;
    free(devices_path);
    devices_path = strdup(path);
    if (!watching) {
        watch_stop = 0;
        watching = pthread_create(&watch_thread, NULL, watch_devices, NULL) == 0;
    }
    pthread_mutex_unlock(&state_lock);
    free_scripts(old_scripts, old_count);

    out_line("find servers: %d from %s", new_count, path);
    report_found(found, 1, new_count);
    return DLL_OK;
}

EXPORT DLL_CallStatus DLL_SendData(int id, const unsigned char *data, int dataLength)
{
    char *script = NULL;
    char *hex;
    char type_name[32];
    int type, i;
    DLL_CallStatus failed;
    FunctionReceivedCallback received;

    if (data == NULL || dataLength < 0) {
        dataLength = 0;
    }
    pthread_mutex_lock(&state_lock);
    if (!initialised) {
        pthread_mutex_unlock(&state_lock);
        return DLL_ERROR_NOT_INITIALISED;
    }
    if (id < 1 || id > script_count || scripts[id - 1] == NULL) {
        pthread_mutex_unlock(&state_lock);
        out_line("unknown server %d: DLL_ERROR_UNKNOWN_ID", id);
        return DLL_ERROR_UNKNOWN_ID;
    }
    if ((failed = forced_status()) != DLL_OK) {
        pthread_mutex_unlock(&state_lock);
        out_line("failed send to server %d: %d", id, failed);
        return failed;
    }
    type = read_control_type(data, dataLength);
    received = function_received_cb;
    if (type == CONTROL_GET_REGISTRATION) {
        /* A copy, so the callback runs outside the lock and a concurrent
         * DLL_FindServers cannot free the text under it. */
        script = strdup(scripts[id - 1]);
    }
    pthread_mutex_unlock(&state_lock);

    control_type_name(type, type_name, sizeof type_name);
    hex = malloc((size_t)dataLength * 3 + 1);
    if (hex != NULL) {
        hex[0] = '\0';
        for (i = 0; i < dataLength; i++) {
            sprintf(hex + i * 3, " %02x", data[i]);
        }
        out_line("server %d %s%s", id, type_name, hex);
        free(hex);
    } else {
        out_line("server %d %s", id, type_name);
    }

    if (script != NULL) {
        char *shown = escape_text(script, strlen(script));
        out_line("registration from server %d: %s", id, shown != NULL ? shown : "");
        free(shown);
        /* The managed callback copies the bytes before it returns. */
        if (received != NULL) {
            received(id, script, (int)strlen(script));
        }
        free(script);
    }
    return DLL_OK;
}

EXPORT DLL_CallStatus DLL_SendScript(const char *script, int scriptLength)
{
    char *text;
    size_t length;
    DLL_CallStatus failed;

    if (!is_started()) {
        return DLL_ERROR_NOT_INITIALISED;
    }
    if ((failed = forced_status()) != DLL_OK) {
        out_line("failed script send: %d", failed);
        return failed;
    }
    /* scriptLength is the managed string's length in characters; the marshalled
     * text is NUL-terminated, so the whole of it is printed. */
    length = script != NULL ? strlen(script) : 0;
    text = escape_text(script != NULL ? script : "", length);
    out_line("script sent (%d): %s", scriptLength, text != NULL ? text : "");
    free(text);
    return DLL_OK;
}

EXPORT DLL_CallStatus DLL_StopScript(void)
{
    DLL_CallStatus failed;

    if (!is_started()) {
        return DLL_ERROR_NOT_INITIALISED;
    }
    if ((failed = forced_status()) != DLL_OK) {
        out_line("failed script stop: %d", failed);
        return failed;
    }
    out_line("script stopped");
    return DLL_OK;
}
