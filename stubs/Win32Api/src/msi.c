/* Stands in for the Windows Installer functions (msi.dll) the trace tool calls; Mono finds it as libmsi.so beside
   the tool. Its installation database is the text file named by the environment variable MSI_DATABASE, one entry a
   line:
     component {COMPONENT-GUID} {PRODUCT-GUID} key path of the component
     product {PRODUCT-GUID} PropertyName value
   Without the file nothing is installed. Strings come as UTF-8, as Mono passes CharSet.Auto on Linux. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_SUCCESS 0
#define ERROR_MORE_DATA 234
#define ERROR_UNKNOWN_PRODUCT 1605
#define ERROR_UNKNOWN_COMPONENT 1607
#define ERROR_UNKNOWN_PROPERTY 1608
#define INSTALLSTATE_UNKNOWN (-1)
#define INSTALLSTATE_MOREDATA (-3)
#define INSTALLSTATE_LOCAL 3

/* Finds the line "kind key second rest"; second NULL matches any second field. Copies the rest (and second). */
static int Find(const char *kind, const char *key, const char *second, char *foundSecond, char *rest, size_t size)
{
    const char *name = getenv("MSI_DATABASE");
    char line[4096];
    FILE *database;
    int found = 0;

    if (name == NULL || (database = fopen(name, "r")) == NULL)
        return 0;
    while (!found && fgets(line, sizeof line, database) != NULL)
    {
        char *fields[3];
        char *cursor = line;
        int i;
        line[strcspn(line, "\r\n")] = '\0';
        for (i = 0; i < 3; i++)
        {
            cursor += strspn(cursor, " \t");
            fields[i] = cursor;
            cursor += strcspn(cursor, " \t");
            if (*cursor != '\0')
                *cursor++ = '\0';
        }
        cursor += strspn(cursor, " \t");
        if (strcasecmp(fields[0], kind) != 0 || strcasecmp(fields[1], key) != 0)
            continue;
        if (second != NULL && strcasecmp(fields[2], second) != 0)
            continue;
        if (foundSecond != NULL)
            snprintf(foundSecond, 40, "%s", fields[2]);
        snprintf(rest, size, "%s", cursor);
        found = 1;
    }
    fclose(database);
    return found;
}

int MsiLocateComponent(const char *component, char *path, int *length)
{
    char product[40];
    char keyPath[4096];
    int size;

    if (!Find("component", component, NULL, product, keyPath, sizeof keyPath))
        return INSTALLSTATE_UNKNOWN;
    size = (int)strlen(keyPath);
    if (path == NULL || size + 1 > *length)
    {
        *length = size;
        return INSTALLSTATE_MOREDATA;
    }
    memcpy(path, keyPath, size + 1);
    *length = size;
    return INSTALLSTATE_LOCAL;
}

int MsiGetProductCode(const char *component, char *product)
{
    char keyPath[4096];

    if (!Find("component", component, NULL, product, keyPath, sizeof keyPath))
        return ERROR_UNKNOWN_COMPONENT;
    return ERROR_SUCCESS;
}

int MsiGetProductInfo(const char *product, const char *property, char *value, int *length)
{
    char found[4096];
    char any[4096];
    int size;

    if (!Find("product", product, property, NULL, found, sizeof found))
        return Find("product", product, NULL, NULL, any, sizeof any) ? ERROR_UNKNOWN_PROPERTY : ERROR_UNKNOWN_PRODUCT;
    size = (int)strlen(found);
    if (value == NULL || size + 1 > *length)
    {
        *length = size;
        return ERROR_MORE_DATA;
    }
    memcpy(value, found, size + 1);
    *length = size;
    return ERROR_SUCCESS;
}
