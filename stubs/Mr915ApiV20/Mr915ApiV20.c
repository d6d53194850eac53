/*
 * Stand-in for the vendor's native library Mr915ApiV20.dll and the Marktrace reader behind it: there is
 * no reader here. The reader's field is the file marktrace-field.txt in the current directory, one tag a
 * line: "<antenna> <24 hex digits: the tag's 12-byte ID, its EPC bank>". Only the functions that the NEW
 * connector calls are here, with the signatures of its DllImports.
 */
#include <stdio.h>
#include <string.h>

#define STATUS_OK 2001
#define FAILURE -1
#define FIELD_FILE "marktrace-field.txt"
#define TAG_MEMBAK_EPC 1
#define TAG_BYTES 12
#define MAX_TAGS 100

/* A tag in the field. */
typedef struct
{
    unsigned char antenna;
    unsigned char id[TAG_BYTES];
} Tag;

/* A record of Gen2MultiTagIdentify, packed as the connector's TagIds. */
typedef struct
{
    unsigned char antenna;
    unsigned char labelType;
    unsigned char epc[8];
    unsigned char id[TAG_BYTES];
} TagRecord;

/* The reader; its address is the handle that ConnectReader hands out. */
static struct
{
    int connected;
    unsigned int power;
    unsigned int freqType;
} reader = { 0, 27, 30 };

static int connected(void *handle)
{
    return handle == (void *)&reader && reader.connected;
}

/* Reads up to MAX_TAGS tags of the field file; returns their count. */
static int read_field(Tag *tags)
{
    FILE *f = fopen(FIELD_FILE, "r");
    int count = 0, antenna, i;
    char hex[TAG_BYTES * 2 + 1];
    if (f == NULL)
        return 0;
    while (count < MAX_TAGS && fscanf(f, "%d %24s", &antenna, hex) == 2)
    {
        tags[count].antenna = (unsigned char)antenna;
        for (i = 0; i < TAG_BYTES; i++)
            sscanf(hex + 2 * i, "%2hhx", &tags[count].id[i]);
        count++;
    }
    fclose(f);
    return count;
}

/* Writes the tags back to the field file. */
static void write_field(const Tag *tags, int count)
{
    FILE *f = fopen(FIELD_FILE, "w");
    int i, j;
    for (i = 0; i < count; i++)
    {
        fprintf(f, "%d ", tags[i].antenna);
        for (j = 0; j < TAG_BYTES; j++)
            fprintf(f, "%02X", tags[i].id[j]);
        fprintf(f, "\n");
    }
    fclose(f);
}

/* Tells whether the EPC bank of the first tag holds the words up to wordEnd. */
static int can_access(void *handle, int tagCount, unsigned char membank, int wordEnd)
{
    return connected(handle) && membank == TAG_MEMBAK_EPC && tagCount > 0 && wordEnd * 2 <= TAG_BYTES;
}

/* The reader answers while its field file exists. */
int ConnectReader(void **hPort, int nTransMode, int nNetPort, const char *strReaderIP, const char *strSerialNum)
{
    FILE *f = fopen(FIELD_FILE, "r");
    if (f == NULL)
        return FAILURE;
    fclose(f);
    reader.connected = 1;
    *hPort = &reader;
    return STATUS_OK;
}

void Disconnect(void *handle)
{
    if (handle == (void *)&reader)
        reader.connected = 0;
}

int ResetReader(void *hCom, unsigned int readerAddr)
{
    return connected(hCom) ? STATUS_OK : FAILURE;
}

int SetBaudRate(void *hCom, unsigned short baudRate, unsigned int readerAddr)
{
    return connected(hCom) ? STATUS_OK : FAILURE;
}

void GetFirmwareVersion(void *handle, unsigned int *major, unsigned int *minor, unsigned int readerAddr)
{
    if (!connected(handle))
        return;
    *major = 3;
    *minor = 2;
}

int GetRf(void *handle, unsigned int *power, unsigned int *freqType, unsigned int readerAddr)
{
    if (!connected(handle))
        return FAILURE;
    *power = reader.power;
    *freqType = reader.freqType;
    return STATUS_OK;
}

int SetRf(void *handle, unsigned int power, unsigned int freqType, unsigned int readerAddr)
{
    if (!connected(handle))
        return FAILURE;
    reader.power = power;
    reader.freqType = freqType;
    return STATUS_OK;
}

/* This reader reads its field anew at each inventory: there is no buffer to clear. */
int ClearIDBuffer(void *hCom, unsigned int readerAddr)
{
    return connected(hCom) ? STATUS_OK : FAILURE;
}

int Gen2MultiTagIdentify(void *hCom, unsigned int readerAddr, unsigned int *count, TagRecord *records)
{
    Tag tags[MAX_TAGS];
    int i;
    *count = 0;
    if (!connected(hCom))
        return FAILURE;
    *count = read_field(tags);
    for (i = 0; i < (int)*count; i++)
    {
        memset(&records[i], 0, sizeof(TagRecord));
        records[i].antenna = tags[i].antenna;
        memcpy(records[i].id, tags[i].id, TAG_BYTES);
    }
    return STATUS_OK;
}

/* Puts the words read from the buffer's second byte on. */
int Gen2Read(void *hCom, unsigned char membank, unsigned char wordPtr, unsigned char wordCount, unsigned char *value, unsigned int readerAddr)
{
    Tag tags[MAX_TAGS];
    if (!can_access(hCom, read_field(tags), membank, wordPtr + wordCount))
        return FAILURE;
    memcpy(value + 1, tags[0].id + wordPtr * 2, wordCount * 2);
    return 0;
}

int Gen2Write(void *hCom, unsigned char membank, unsigned char wordPtr, unsigned int value, unsigned int readerAddr)
{
    Tag tags[MAX_TAGS];
    int count = read_field(tags);
    if (!can_access(hCom, count, membank, wordPtr + 1))
        return FAILURE;
    tags[0].id[wordPtr * 2] = (unsigned char)(value >> 8);
    tags[0].id[wordPtr * 2 + 1] = (unsigned char)value;
    write_field(tags, count);
    return 0;
}

int SetOutPort(unsigned char port, unsigned char signal)
{
    if (!reader.connected)
        return FAILURE;
    printf("output %d: %d\n", port, signal);
    fflush(stdout);
    return STATUS_OK;
}
