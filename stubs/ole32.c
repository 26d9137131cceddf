/* Stand-in for Windows' COM activation (ole32's CoCreateInstance) and for the native media-player
 * component that PlayerClass imports; these machines have neither. Built by gcc into
 * stubs/libole32.so, which Mono loads for "ole32.dll" when LD_LIBRARY_PATH holds stubs/.
 *
 * Calling form, as Mono uses it here: IUnknown's 3 slots, IDispatch's 4 (E_NOTIMPL), then the
 * members of IPlayer2 in declaration order, each HRESULT f(this, args..., &result). Strings are
 * BSTRs (4-byte length in bytes, UTF-16, a 0), allocated with malloc; bool is a VARIANT_BOOL.
 *
 * Open reads only the main header of a RIFF AVI file; nothing is decoded or rendered, and the
 * position moves only by SetPosition. States: 0 closed, 1 stopped (a file is open), 2 paused,
 * 3 playing. Events go to every sink advised on the connection point, through its _IPlayerEvents
 * vtable (slot 6 + DispId), with the player id first. */
#include <iconv.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef uint16_t WCHAR;
typedef WCHAR *BSTR;
typedef int16_t VARIANT_BOOL;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_POINTER ((HRESULT)0x80004003)
#define E_FAIL ((HRESULT)0x80004005)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define CONNECT_E_NOCONNECTION ((HRESULT)0x80040200)

static const GUID CLSID_PlayerClass = {0xA9322148, 0xC691, 0x4B9D, {0x91, 0xFC, 0xB9, 0xC4, 0x61, 0xDB, 0xE9, 0xDD}};
static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IDispatch = {0x00020400, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IPlayer = {0x90E22B88, 0x29FD, 0x4AA5, {0xB7, 0x8A, 0xAB, 0x0C, 0x56, 0xF9, 0xE1, 0xD3}};
static const GUID IID_IPlayer2 = {0x90E22B88, 0x29FD, 0x4AA5, {0xB7, 0x8A, 0xAB, 0x0C, 0x56, 0xF9, 0xE2, 0xD3}};
static const GUID IID_IConnectionPointContainer = {0xB196B284, 0xBAB4, 0x101A, {0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07}};
static const GUID IID_IConnectionPoint = {0xB196B286, 0xBAB4, 0x101A, {0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07}};
static const GUID IID_IPlayerEvents = {0x8B01EAF4, 0x89C4, 0x418F, {0xA6, 0xD3, 0x4D, 0x8E, 0x0B, 0xD3, 0xBF, 0x4F}};

#define DEFAULT_LOGO 0x4C47 /* the stand-in's own logo handle */

enum { CLOSED, STOPPED, PAUSED, PLAYING };
enum { ON_OPEN_SUCCESS = 2, ON_OPEN_FAILED, ON_BUFFER, ON_PLAYING, ON_PLAY_COMPLETE, ON_PLAY_FAILED,
       ON_VIDEO_SIZE_CHANGED = 11, ON_STATE_CHANGED, ON_SEEK_COMPLETED = 14 };

typedef struct Parameter { int32_t id; BSTR value; struct Parameter *next; } Parameter;

typedef struct Player {
    void **vtbl;          /* IUnknown, IDispatch, IPlayer and IPlayer2 */
    void **container;     /* IConnectionPointContainer */
    void **point;         /* IConnectionPoint for _IPlayerEvents, an identity of its own */
    int refs;
    struct { uint32_t cookie; void *sink; } *sinks;
    int sink_count;
    uint32_t last_cookie;
    int32_t state, duration, bitrate, width, height, position;
    int32_t id, logo_visible, custom_logo, brightness, contrast, saturation, volume, balance;
    int32_t loud, speed, prebuffer;
    Parameter *parameters;
} Player;

#define FROM(part, field) ((Player *)((char *)(part) - offsetof(Player, field)))
#define SLOT(object, n) ((*(void ***)(object))[n])

typedef HRESULT (*QueryInterfaceSlot)(void *, const GUID *, void **);
typedef uint32_t (*ReleaseSlot)(void *);
typedef HRESULT (*Event1)(void *, int32_t);
typedef HRESULT (*Event2)(void *, int32_t, int32_t);
typedef HRESULT (*Event3)(void *, int32_t, int32_t, int32_t);

static BSTR bstr_copy(const WCHAR *s, uint32_t bytes)
{
    uint32_t *b = malloc(4 + bytes + 2);
    b[0] = bytes;
    if (bytes)
        memcpy(b + 1, s, bytes);
    ((WCHAR *)(b + 1))[bytes / 2] = 0;
    return (BSTR)(b + 1);
}

static uint32_t bstr_bytes(BSTR s) { return s ? ((uint32_t *)s)[-1] : 0; }

/* the UTF-16 of a BSTR as a UTF-8 path for the file API; the caller frees it */
static char *utf8(BSTR s)
{
    size_t in = bstr_bytes(s), out = in * 2 + 1;
    char *from = (char *)s, *path = calloc(1, out), *to = path;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    iconv(cd, &from, &in, &to, &out);
    iconv_close(cd);
    return path;
}

static HRESULT notimpl(void *self) { (void)self; return E_NOTIMPL; }

/* raises event DispId on each advised sink; argc counts the player id */
static void raise(Player *p, int dispid, int argc, int32_t a, int32_t b)
{
    for (int i = 0; i < p->sink_count; i++) {
        void *sink = p->sinks[i].sink, *f = SLOT(sink, 6 + dispid);
        if (argc == 1)
            ((Event1)f)(sink, p->id);
        else if (argc == 2)
            ((Event2)f)(sink, p->id, a);
        else
            ((Event3)f)(sink, p->id, a, b);
    }
}

static void set_state(Player *p, int32_t state)
{
    int32_t old = p->state;
    if (old == state)
        return;
    p->state = state;
    raise(p, ON_STATE_CHANGED, 3, old, state);
}

/* IUnknown of the player, shared by its parts */
static uint32_t AddRef(Player *p) { return ++p->refs; }

static HRESULT QueryInterface(Player *p, const GUID *iid, void **out)
{
    if (!out)
        return E_POINTER;
    if (!memcmp(iid, &IID_IUnknown, sizeof(GUID)) || !memcmp(iid, &IID_IDispatch, sizeof(GUID))
        || !memcmp(iid, &IID_IPlayer, sizeof(GUID)) || !memcmp(iid, &IID_IPlayer2, sizeof(GUID)))
        *out = &p->vtbl;
    else if (!memcmp(iid, &IID_IConnectionPointContainer, sizeof(GUID)))
        *out = &p->container;
    else {
        *out = NULL;
        return E_NOINTERFACE;
    }
    AddRef(p);
    return S_OK;
}

static uint32_t Release(Player *p)
{
    if (--p->refs)
        return p->refs;
    for (int i = 0; i < p->sink_count; i++)
        ((ReleaseSlot)SLOT(p->sinks[i].sink, 2))(p->sinks[i].sink);
    free(p->sinks);
    while (p->parameters) {
        Parameter *next = p->parameters->next;
        free((uint32_t *)p->parameters->value - 1);
        free(p->parameters);
        p->parameters = next;
    }
    free(p);
    return 0;
}

/* IPlayer2, in declaration order */
static HRESULT GetVersion(Player *p, BSTR *out)
{
    static const char version[] = "ole32 stand-in player 1.0";
    WCHAR w[sizeof version];
    (void)p;
    for (size_t i = 0; i < sizeof version; i++)
        w[i] = (WCHAR)version[i];
    *out = bstr_copy(w, (sizeof version - 1) * 2);
    return S_OK;
}

#define INT_GETTER(name, field) \
    static HRESULT Get##name(Player *p, int32_t *out) { *out = p->field; return S_OK; }
#define INT_PROPERTY(name, field) INT_GETTER(name, field) \
    static HRESULT Set##name(Player *p, int32_t value) { p->field = value; return S_OK; }
#define BOOL_PROPERTY(name, field) \
    static HRESULT Get##name(Player *p, VARIANT_BOOL *out) { *out = p->field ? -1 : 0; return S_OK; } \
    static HRESULT Set##name(Player *p, VARIANT_BOOL value) { p->field = value != 0; return S_OK; }

INT_PROPERTY(PlayerId, id)
BOOL_PROPERTY(LogoVisible, logo_visible)
static HRESULT GetDefaultLogo(Player *p, int32_t *out) { (void)p; *out = DEFAULT_LOGO; return S_OK; }
static HRESULT SetCustomLogo(Player *p, int32_t bitmap) { p->custom_logo = bitmap; return S_OK; }
INT_PROPERTY(Brightness, brightness)
INT_PROPERTY(Contrast, contrast)
INT_PROPERTY(Saturation, saturation)
INT_PROPERTY(Volume, volume)
INT_PROPERTY(AudioBalance, balance)
BOOL_PROPERTY(LoudEnable, loud)
INT_PROPERTY(PlaySpeed, speed)
INT_PROPERTY(PreBufferTime, prebuffer)

/* the ten fields of the AVI main header ('avih'); 0, else 1 for no file, 2 for no header */
static int32_t read_avih(const char *path, uint32_t h[10])
{
    FILE *f = fopen(path, "rb");
    uint8_t b[12];
    uint32_t size;
    int32_t reason = 2;
    if (!f)
        return 1;
    if (fread(b, 1, 12, f) == 12 && !memcmp(b, "RIFF", 4) && !memcmp(b + 8, "AVI ", 4))
        while (fread(b, 1, 8, f) == 8) {
            memcpy(&size, b + 4, 4);
            if (!memcmp(b, "avih", 4)) {
                if (size >= 40 && fread(h, 4, 10, f) == 10)
                    reason = 0;
                break;
            }
            if (!memcmp(b, "LIST", 4)) {
                if (fread(b, 1, 4, f) != 4)
                    break;
                if (!memcmp(b, "hdrl", 4))
                    continue; /* the main header is the first chunk of the hdrl list */
                size -= 4;
            }
            if (fseek(f, (long)size + (size & 1), SEEK_CUR))
                break;
        }
    fclose(f);
    return reason;
}

static HRESULT Close(Player *p)
{
    p->duration = p->bitrate = p->width = p->height = p->position = 0;
    set_state(p, CLOSED);
    return S_OK;
}

static HRESULT Open(Player *p, BSTR url)
{
    uint32_t h[10];
    char *path = utf8(url);
    int32_t reason;
    Close(p);
    reason = read_avih(path, h);
    free(path);
    if (reason) {
        raise(p, ON_OPEN_FAILED, 2, reason, 0);
        return S_OK;
    }
    /* microseconds per frame, max bytes per second, ..., total frames, ..., width, height */
    p->duration = (int32_t)((uint64_t)h[4] * h[0] / 1000);
    p->bitrate = (int32_t)((uint64_t)h[1] * 8 / 1000);
    p->width = (int32_t)h[8];
    p->height = (int32_t)h[9];
    raise(p, ON_BUFFER, 2, 100, 0);
    raise(p, ON_OPEN_SUCCESS, 1, 0, 0);
    raise(p, ON_VIDEO_SIZE_CHANGED, 1, 0, 0);
    set_state(p, STOPPED);
    return S_OK;
}

static HRESULT Play(Player *p)
{
    if (p->state == CLOSED) {
        raise(p, ON_PLAY_FAILED, 2, 1, 0);
        return S_OK;
    }
    set_state(p, PLAYING);
    raise(p, ON_PLAYING, 1, 0, 0);
    return S_OK;
}

static HRESULT Pause(Player *p)
{
    if (p->state != CLOSED)
        set_state(p, PAUSED);
    return S_OK;
}

static HRESULT Stop(Player *p)
{
    if (p->state != CLOSED) {
        p->position = 0;
        set_state(p, STOPPED);
    }
    return S_OK;
}

INT_GETTER(Duration, duration)
INT_GETTER(Position, position)

static HRESULT SetPosition(Player *p, int32_t position)
{
    if (p->state == CLOSED)
        return S_OK;
    p->position = position < 0 ? 0 : position > p->duration ? p->duration : position;
    raise(p, ON_SEEK_COMPLETED, 2, p->position, 0);
    if (p->position == p->duration && p->state == PLAYING) {
        raise(p, ON_PLAY_COMPLETE, 1, 0, 0);
        set_state(p, STOPPED);
    }
    return S_OK;
}

INT_GETTER(BitRate, bitrate)
INT_GETTER(VideoWidth, width)
INT_GETTER(VideoHeight, height)

/* a blank (black) 24-bit BMP of the video's size */
static HRESULT SnapshotBitmap(Player *p, BSTR file)
{
    uint32_t row = ((uint32_t)p->width * 3 + 3) & ~3u, image = row * (uint32_t)p->height;
    uint32_t fields[] = {54 + image, 0, 54, 40, (uint32_t)p->width, (uint32_t)p->height, 1 | 24 << 16, 0, image};
    uint8_t header[54] = {'B', 'M'};
    uint8_t *pixels;
    char *path;
    FILE *f;
    int written;
    if (p->state == CLOSED)
        return E_FAIL;
    path = utf8(file);
    f = fopen(path, "wb");
    free(path);
    if (!f)
        return E_FAIL;
    memcpy(header + 2, fields, sizeof fields);
    pixels = calloc(1, image + 1);
    written = fwrite(header, 1, 54, f) == 54 && fwrite(pixels, 1, image, f) == image;
    free(pixels);
    return fclose(f) == 0 && written ? S_OK : E_FAIL;
}

static Parameter **find_parameter(Player *p, int32_t id)
{
    Parameter **at = &p->parameters;
    while (*at && (*at)->id != id)
        at = &(*at)->next;
    return at;
}

static HRESULT GetParameter(Player *p, int32_t id, BSTR *out)
{
    Parameter *found = *find_parameter(p, id);
    *out = found ? bstr_copy(found->value, bstr_bytes(found->value)) : bstr_copy(NULL, 0);
    return S_OK;
}

static HRESULT SetParameter(Player *p, int32_t id, BSTR value, int32_t *result)
{
    Parameter **at = find_parameter(p, id);
    if (!*at) {
        *at = calloc(1, sizeof(Parameter));
        (*at)->id = id;
    } else
        free((uint32_t *)(*at)->value - 1);
    (*at)->value = bstr_copy(value, bstr_bytes(value));
    *result = 0;
    return S_OK;
}

static void *player_vtbl[] = {
    QueryInterface, AddRef, Release,
    notimpl, notimpl, notimpl, notimpl,
    GetVersion, GetPlayerId, SetPlayerId, GetLogoVisible, SetLogoVisible, GetDefaultLogo, SetCustomLogo,
    GetBrightness, SetBrightness, GetContrast, SetContrast, GetSaturation, SetSaturation,
    GetVolume, SetVolume, GetAudioBalance, SetAudioBalance, GetLoudEnable, SetLoudEnable,
    GetPlaySpeed, SetPlaySpeed, GetPreBufferTime, SetPreBufferTime,
    Open, Close, Play, Pause, Stop, GetDuration, GetPosition, SetPosition,
    GetBitRate, GetVideoWidth, GetVideoHeight, SnapshotBitmap,
    GetParameter, SetParameter,
};

/* IConnectionPointContainer: its IUnknown slots go to the player's */
static HRESULT ContainerQueryInterface(void *self, const GUID *iid, void **out) { return QueryInterface(FROM(self, container), iid, out); }
static uint32_t ContainerAddRef(void *self) { return AddRef(FROM(self, container)); }
static uint32_t ContainerRelease(void *self) { return Release(FROM(self, container)); }

static HRESULT FindConnectionPoint(void *self, const GUID *iid, void **out)
{
    Player *p = FROM(self, container);
    if (memcmp(iid, &IID_IPlayerEvents, sizeof(GUID))) {
        *out = NULL;
        return CONNECT_E_NOCONNECTION;
    }
    *out = &p->point;
    AddRef(p);
    return S_OK;
}

static void *container_vtbl[] = {
    ContainerQueryInterface, ContainerAddRef, ContainerRelease, notimpl, FindConnectionPoint,
};

/* IConnectionPoint: shares the player's count, answers QueryInterface for itself alone */
static HRESULT PointQueryInterface(void *self, const GUID *iid, void **out)
{
    if (memcmp(iid, &IID_IUnknown, sizeof(GUID)) && memcmp(iid, &IID_IConnectionPoint, sizeof(GUID))) {
        *out = NULL;
        return E_NOINTERFACE;
    }
    *out = self;
    AddRef(FROM(self, point));
    return S_OK;
}

static uint32_t PointAddRef(void *self) { return AddRef(FROM(self, point)); }
static uint32_t PointRelease(void *self) { return Release(FROM(self, point)); }

static HRESULT Advise(void *self, void *unknown, uint32_t *cookie)
{
    Player *p = FROM(self, point);
    void *sink;
    HRESULT hr = ((QueryInterfaceSlot)SLOT(unknown, 0))(unknown, &IID_IPlayerEvents, &sink);
    if (hr != S_OK)
        return hr;
    p->sinks = realloc(p->sinks, (p->sink_count + 1) * sizeof *p->sinks);
    p->sinks[p->sink_count].cookie = *cookie = ++p->last_cookie;
    p->sinks[p->sink_count++].sink = sink;
    return S_OK;
}

static HRESULT Unadvise(void *self, uint32_t cookie)
{
    Player *p = FROM(self, point);
    for (int i = 0; i < p->sink_count; i++)
        if (p->sinks[i].cookie == cookie) {
            void *sink = p->sinks[i].sink;
            memmove(p->sinks + i, p->sinks + i + 1, (--p->sink_count - i) * sizeof *p->sinks);
            ((ReleaseSlot)SLOT(sink, 2))(sink);
            return S_OK;
        }
    return CONNECT_E_NOCONNECTION;
}

static void *point_vtbl[] = {
    PointQueryInterface, PointAddRef, PointRelease, notimpl, notimpl, Advise, Unadvise, notimpl,
};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    Player *p;
    HRESULT hr;
    (void)outer;
    (void)context;
    if (memcmp(clsid, &CLSID_PlayerClass, sizeof(GUID))) {
        *out = NULL;
        return REGDB_E_CLASSNOTREG;
    }
    p = calloc(1, sizeof(Player));
    p->vtbl = player_vtbl;
    p->container = container_vtbl;
    p->point = point_vtbl;
    p->logo_visible = 1;
    hr = QueryInterface(p, iid, out);
    if (hr != S_OK)
        free(p);
    return hr;
}
