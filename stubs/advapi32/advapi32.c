/*
 * Stand-in for Windows' advapi32.dll under Mono on Linux: the service manager and local security
 * policy calls that SoftwareManagerDeploymentService makes for -U and AddLogOnAsServiceUser
 * (004's Svc and Win32Api), and no others. SoftwareManagerDeploymentService.exe.config maps
 * advapi32.dll to this library with <dllmap>.
 *
 * It keeps its data in files of the server's folder: the parent of the folder that the environment
 * variable SystemDrive names (the System.Management stand-in sets it to NAME/C$ for the processes of
 * a stand-in server NAME), or the working directory when SystemDrive is unset:
 *   services.txt              the services, one a line: name, path name and the process ID of its
 *                             last start, separated by tabs (as the System.Management stand-in's
 *                             Win32_Service writes them). A service runs while that process runs.
 *   rights/<account SID>      the account rights granted to an account, one name a line.
 * Accounts are this machine's users: DOMAIN\name and name both name the user "name", whose SID is
 * S-1-5-21-0-0-0-<uid> and whose domain is this machine's host name.
 * Errors are left in errno, which Mono hands to Marshal.GetLastWin32Error.
 */
#include <errno.h>
#include <limits.h>
#include <pwd.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_SERVICE_DOES_NOT_EXIST 1060
#define ERROR_NONE_MAPPED 1332
#define STATUS_SUCCESS 0u
#define STATUS_ACCESS_DENIED 0xC0000022u
#define STATUS_OBJECT_NAME_NOT_FOUND 0xC0000034u
#define SERVICE_WIN32_OWN_PROCESS 0x10
#define SERVICE_STOPPED 1
#define SERVICE_RUNNING 4
#define SID_SIZE 28 /* revision, 5 sub-authorities: S-1-5-21-0-0-0-<uid> */

typedef struct
{
    uint32_t dwServiceType, dwCurrentState, dwControlsAccepted, dwWin32ExitCode,
        dwServiceSpecificExitCode, dwCheckPoint, dwWaitHint;
} SERVICE_STATUS;

typedef struct
{
    uint16_t Length, MaximumLength;
    uint16_t *Buffer;
} LSA_UNICODE_STRING;

/* The path of a file of the stand-in: <server folder>/<name>, or <server folder>/<folder>/<name>. */
static void data_path(char *path, const char *folder, const char *name)
{
    const char *drive = getenv("SystemDrive");
    int length = drive != NULL && *drive != '\0' ? snprintf(path, PATH_MAX, "%s/..", drive) : snprintf(path, PATH_MAX, ".");
    if (folder != NULL)
        length += snprintf(path + length, PATH_MAX - length, "/%s", folder);
    if (name != NULL)
        snprintf(path + length, PATH_MAX - length, "/%s", name);
}

/* The rights file of an account: rights/S-1-5-21-0-0-0-<uid>. */
static void rights_path(char *path, const uint8_t *sid)
{
    char text[128];
    int length = sprintf(text, "S-%u-%u", sid[0], sid[7]);
    for (int i = 0; i < sid[1]; i++)
    {
        const uint8_t *s = sid + 8 + 4 * i;
        length += sprintf(text + length, "-%u", (unsigned)(s[0] | s[1] << 8 | s[2] << 16 | (uint32_t)s[3] << 24));
    }
    data_path(path, "rights", text);
}

/* Finds a service's line in services.txt: its process ID, or -1 when there is no such service.
   With remove set, the line is also taken out of the file. */
static int find_service(const char *serviceName, int remove)
{
    char path[PATH_MAX], line[PATH_MAX + 256], *lines = NULL;
    size_t size = 0;
    int pid = -1;
    data_path(path, NULL, "services.txt");
    FILE *f = fopen(path, "r");
    if (f == NULL)
        return -1;
    while (fgets(line, sizeof line, f) != NULL)
    {
        size_t length = strcspn(line, "\t");
        if (pid < 0 && line[length] == '\t' && length == strlen(serviceName) && strncasecmp(line, serviceName, length) == 0)
        {
            char *id = strchr(line + length + 1, '\t');
            pid = id != NULL ? atoi(id + 1) : 0;
            if (remove)
                continue;
        }
        lines = realloc(lines, size + strlen(line) + 1);
        strcpy(lines + size, line);
        size += strlen(line);
    }
    fclose(f);
    if (remove && pid >= 0 && (f = fopen(path, "w")) != NULL)
    {
        fwrite(lines, 1, size, f);
        fclose(f);
    }
    free(lines);
    return pid;
}

/* The service manager: its handle only stands for the open manager. */
void *OpenSCManager(const char *machineName, const char *databaseName, uint32_t desiredAccess)
{
    return strdup("services");
}

/* A service handle holds the service's name. */
void *OpenService(void *scManager, const char *serviceName, uint32_t desiredAccess)
{
    if (find_service(serviceName, 0) < 0)
    {
        errno = ERROR_SERVICE_DOES_NOT_EXIST;
        return NULL;
    }
    return strdup(serviceName);
}

/* Running while the service's process runs (a zombie has ended). */
int QueryServiceStatus(void *service, SERVICE_STATUS *status)
{
    char path[64], stat[512];
    int pid = find_service((const char *)service, 0), running = 0;
    if (pid < 0)
    {
        errno = ERROR_SERVICE_DOES_NOT_EXIST;
        return 0;
    }
    snprintf(path, sizeof path, "/proc/%d/stat", pid);
    FILE *f = pid > 0 ? fopen(path, "r") : NULL;
    if (f != NULL)
    {
        size_t n = fread(stat, 1, sizeof stat - 1, f);
        stat[n] = '\0';
        char *end = strrchr(stat, ')');
        running = end != NULL && end[1] == ' ' && end[2] != 'Z' && end[2] != 'X';
        fclose(f);
    }

    memset(status, 0, sizeof *status);
    status->dwServiceType = SERVICE_WIN32_OWN_PROCESS;
    status->dwCurrentState = running ? SERVICE_RUNNING : SERVICE_STOPPED;
    return 1;
}

int DeleteService(void *service)
{
    if (find_service((const char *)service, 1) < 0)
    {
        errno = ERROR_SERVICE_DOES_NOT_EXIST;
        return 0;
    }
    return 1;
}

int CloseServiceHandle(void *handle)
{
    free(handle);
    return 1;
}

int LookupAccountName(const char *systemName, const char *accountName, uint8_t *sid, uint32_t *cbSid,
    char *referencedDomainName, uint32_t *cchReferencedDomainName, int *peUse)
{
    const char *name = strrchr(accountName, '\\');
    struct passwd *user = getpwnam(name ? name + 1 : accountName);
    char host[256] = "";
    if (user == NULL)
    {
        errno = ERROR_NONE_MAPPED;
        return 0;
    }
    gethostname(host, sizeof host - 1);
    uint32_t domainSize = (uint32_t)strlen(host) + 1;
    if (sid == NULL || *cbSid < SID_SIZE || referencedDomainName == NULL || *cchReferencedDomainName < domainSize)
    {
        *cbSid = SID_SIZE;
        *cchReferencedDomainName = domainSize;
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }

    uint32_t subAuthorities[5] = { 21, 0, 0, 0, (uint32_t)user->pw_uid };
    memset(sid, 0, SID_SIZE);
    sid[0] = 1;
    sid[1] = 5;
    sid[7] = 5; /* SECURITY_NT_AUTHORITY */
    for (int i = 0; i < 5; i++)
        for (int b = 0; b < 4; b++)
            sid[8 + 4 * i + b] = (uint8_t)(subAuthorities[i] >> (8 * b));
    *cbSid = SID_SIZE;
    strcpy(referencedDomainName, host);
    *cchReferencedDomainName = domainSize - 1;
    *peUse = 1; /* SidTypeUser */
    return 1;
}

/* LSA's memory: mapped pages, whose addresses (as on 64-bit Windows) do not fit in 32 bits. The
   mapping's size is kept in front of the block, for LsaFreeMemory. */
static void *lsa_alloc(size_t size)
{
    size_t *memory = mmap(NULL, sizeof *memory + size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
    if (memory == MAP_FAILED)
        return NULL;
    *memory = sizeof *memory + size;
    return memory + 1;
}

/* Frees memory that an LSA call handed out. */
uint32_t LsaFreeMemory(void *buffer)
{
    if (buffer != NULL)
        munmap((size_t *)buffer - 1, ((size_t *)buffer)[-1]);
    return STATUS_SUCCESS;
}

/* The policy handle only stands for the open policy. */
uint32_t LsaOpenPolicy(LSA_UNICODE_STRING *systemName, void *objectAttributes, uint32_t desiredAccess, void **policyHandle)
{
    *policyHandle = lsa_alloc(1);
    return STATUS_SUCCESS;
}

uint32_t LsaClose(void *handle)
{
    return LsaFreeMemory(handle);
}

/* Lists the account's rights; STATUS_OBJECT_NAME_NOT_FOUND when it has none. */
uint32_t LsaEnumerateAccountRights(void *policyHandle, const uint8_t *sid, LSA_UNICODE_STRING **userRights, uint32_t *countOfRights)
{
    char path[PATH_MAX], text[4096];
    uint32_t count = 0;
    *userRights = NULL;
    *countOfRights = 0;
    rights_path(path, sid);
    FILE *f = fopen(path, "r");
    if (f == NULL)
        return STATUS_OBJECT_NAME_NOT_FOUND;
    size_t size = fread(text, 1, sizeof text - 1, f);
    fclose(f);
    text[size] = '\0';
    for (char *line = strtok(text, "\r\n"); line != NULL; line = strtok(NULL, "\r\n"))
        count++;
    if (count == 0)
        return STATUS_OBJECT_NAME_NOT_FOUND;

    /* One block: the strings, then their UTF-16 buffers. */
    LSA_UNICODE_STRING *rights = lsa_alloc(count * sizeof *rights + (size + count) * sizeof(uint16_t));
    uint16_t *buffer = (uint16_t *)(rights + count);
    for (size_t i = 0; i < size; i++)
    {
        if (text[i] == '\0' || (i > 0 && text[i - 1] != '\0'))
            continue;
        size_t length = strlen(text + i);
        LSA_UNICODE_STRING *right = &rights[(*countOfRights)++];
        right->Buffer = buffer;
        right->Length = (uint16_t)(length * 2);
        right->MaximumLength = (uint16_t)((length + 1) * 2);
        for (size_t k = 0; k <= length; k++)
            *buffer++ = (unsigned char)text[i + k];
    }
    *userRights = rights;
    return STATUS_SUCCESS;
}

/* Adds each right that the account does not hold yet to its rights file. */
uint32_t LsaAddAccountRights(void *policyHandle, const uint8_t *sid, const LSA_UNICODE_STRING *userRights, uint32_t countOfRights)
{
    char path[PATH_MAX];
    data_path(path, "rights", NULL);
    mkdir(path, 0777);
    for (uint32_t r = 0; r < countOfRights; r++)
    {
        char name[256], line[256];
        size_t length = userRights[r].Length / 2;
        if (length >= sizeof name)
            length = sizeof name - 1;
        for (size_t i = 0; i < length; i++)
            name[i] = (char)userRights[r].Buffer[i];
        name[length] = '\0';

        int held = 0;
        rights_path(path, sid);
        FILE *f = fopen(path, "r");
        while (f != NULL && !held && fgets(line, sizeof line, f) != NULL)
        {
            line[strcspn(line, "\r\n")] = '\0';
            held = strcmp(line, name) == 0;
        }
        if (f != NULL)
            fclose(f);
        if (held)
            continue;
        f = fopen(path, "a");
        if (f == NULL)
            return STATUS_ACCESS_DENIED;
        fprintf(f, "%s\n", name);
        fclose(f);
    }
    return STATUS_SUCCESS;
}

uint32_t LsaNtStatusToWinError(uint32_t status)
{
    switch (status)
    {
    case STATUS_SUCCESS:
        return 0;
    case STATUS_ACCESS_DENIED:
        return 5; /* ERROR_ACCESS_DENIED */
    case STATUS_OBJECT_NAME_NOT_FOUND:
        return 2; /* ERROR_FILE_NOT_FOUND */
    default:
        return 317; /* ERROR_MR_MID_NOT_FOUND: no Win32 code for it */
    }
}
