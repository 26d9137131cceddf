/* Stand-in for Windows' COM activation (ole32's CoCreateInstance) and for the native media-player
 * component that PlayerClass imports; these machines have neither. Built by gcc into
 * stubs/libole32.so, which Mono loads for "ole32.dll" when LD_LIBRARY_PATH holds stubs/.
 *
 * Calling form, as Mono uses it here: IUnknown's 3 slots, IDispatch's 4 (E_NOTIMPL), then the
 * members of IPlayer2 in declaration order, each HRESULT f(this, args..., &result). Strings are
 * BSTRs (4-byte length in bytes, UTF-16, a 0), allocated with malloc; bool is a VARIANT_BOOL. */
#include <stddef.h>
#include <stdint.h>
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
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

static const GUID CLSID_PlayerClass = {0xA9322148, 0xC691, 0x4B9D, {0x91, 0xFC, 0xB9, 0xC4, 0x61, 0xDB, 0xE9, 0xDD}};
static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IDispatch = {0x00020400, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IPlayer = {0x90E22B88, 0x29FD, 0x4AA5, {0xB7, 0x8A, 0xAB, 0x0C, 0x56, 0xF9, 0xE1, 0xD3}};
static const GUID IID_IPlayer2 = {0x90E22B88, 0x29FD, 0x4AA5, {0xB7, 0x8A, 0xAB, 0x0C, 0x56, 0xF9, 0xE2, 0xD3}};
static const GUID IID_IConnectionPointContainer = {0xB196B284, 0xBAB4, 0x101A, {0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07}};

#define DEFAULT_LOGO 0x4C47 /* the stand-in's own logo handle */

typedef struct Parameter { int32_t id; BSTR value; struct Parameter *next; } Parameter;

typedef struct Player {
    void **vtbl;          /* IUnknown, IDispatch, IPlayer and IPlayer2 */
    void **container;     /* IConnectionPointContainer */
    int refs;
    int32_t id, logo_visible, custom_logo, brightness, contrast, saturation, volume, balance;
    int32_t loud, speed, prebuffer;
    Parameter *parameters;
} Player;

#define FROM(part, field) ((Player *)((char *)(part) - offsetof(Player, field)))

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

static HRESULT notimpl(void *self) { (void)self; return E_NOTIMPL; }

/* IUnknown of the player, shared by its parts */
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
    p->refs++;
    return S_OK;
}

static uint32_t AddRef(Player *p) { return ++p->refs; }

static uint32_t Release(Player *p)
{
    if (--p->refs)
        return p->refs;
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

#define INT_PROPERTY(name, field) \
    static HRESULT Get##name(Player *p, int32_t *out) { *out = p->field; return S_OK; } \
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
    notimpl, notimpl, notimpl, notimpl, notimpl, notimpl, notimpl, notimpl, /* Open to SetPosition */
    notimpl, notimpl, notimpl, notimpl, /* GetBitRate to SnapshotBitmap */
    GetParameter, SetParameter,
};

/* IConnectionPointContainer: its IUnknown slots go to the player's */
static HRESULT ContainerQueryInterface(void *self, const GUID *iid, void **out) { return QueryInterface(FROM(self, container), iid, out); }
static uint32_t ContainerAddRef(void *self) { return AddRef(FROM(self, container)); }
static uint32_t ContainerRelease(void *self) { return Release(FROM(self, container)); }

static void *container_vtbl[] = {
    ContainerQueryInterface, ContainerAddRef, ContainerRelease, notimpl, notimpl,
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
    p->logo_visible = 1;
    hr = QueryInterface(p, iid, out);
    if (hr != S_OK)
        free(p);
    return hr;
}
