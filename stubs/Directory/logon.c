/* Stand-in for the Windows logon calls DomainAuthentication imports: LogonUser (advapi32.dll) and
 * CloseHandle (kernel32.dll). DalveVan.dll.config maps both DLL names to this library on Mono.
 * LogonUser checks user and password against the stand-in domain file (see StandInDomain.cs);
 * the domain "." or the machine name is the local domain. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <libgen.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#define ERROR_LOGON_FAILURE 1326

static int is_local(const char *domain)
{
    char host[256] = "";
    if (domain == NULL || domain[0] == '\0' || strcmp(domain, ".") == 0)
        return 1;
    gethostname(host, sizeof host - 1);
    host[strcspn(host, ".")] = '\0';
    return strcasecmp(domain, host) == 0;
}

static int same_domain(const char *a, const char *b)
{
    if (is_local(a) || is_local(b))
        return is_local(a) && is_local(b);
    return strcasecmp(a, b) == 0;
}

static FILE *open_domain_file(void)
{
    const char *path = getenv("STANDIN_DOMAIN_FILE");
    char dir[4096], buf[4200];
    Dl_info info;

    if (path != NULL && path[0] != '\0')
        return fopen(path, "r");
    /* default: domain.txt beside this library, that is beside the program */
    if (dladdr((void *)open_domain_file, &info) == 0 || info.dli_fname == NULL)
        return NULL;
    snprintf(dir, sizeof dir, "%s", info.dli_fname);
    snprintf(buf, sizeof buf, "%s/domain.txt", dirname(dir));
    return fopen(buf, "r");
}

/* Lines: [domain\]user:password[:group,group...]; '#' starts a comment line. */
int LogonUser(const char *user, const char *domain, const char *password,
              int logonType, int logonProvider, void **token)
{
    char line[1024];
    int ok = 0;
    FILE *f = open_domain_file();

    (void)logonType;
    (void)logonProvider;
    while (f != NULL && !ok && fgets(line, sizeof line, f) != NULL)
    {
        char *name = line, *pw, *end, *slash, *lineDomain = "";
        line[strcspn(line, "\r\n")] = '\0';
        if (line[0] == '#' || (pw = strchr(line, ':')) == NULL)
            continue;
        *pw++ = '\0';
        if ((end = strchr(pw, ':')) != NULL)
            *end = '\0';
        if ((slash = strchr(name, '\\')) != NULL)
        {
            *slash = '\0';
            lineDomain = name;
            name = slash + 1;
        }
        ok = same_domain(lineDomain, domain) && strcasecmp(name, user) == 0 && strcmp(pw, password) == 0;
    }
    if (f != NULL)
        fclose(f);
    if (!ok)
    {
        errno = ERROR_LOGON_FAILURE;
        return 0;
    }
    *token = strdup(user);
    return 1;
}

int CloseHandle(void *handle)
{
    free(handle);
    return 1;
}
