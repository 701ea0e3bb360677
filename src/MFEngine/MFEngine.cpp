// The MF engine's packer behind Module's externs: MFEngine, MFPacker (reads a pak) and
// CMMBlockPacker (writes one). A pak: "MFPK", block size, file count, directory offset, the files'
// data, then the directory: for each file its name and size, packed size, method, CRC-32, offset.
// A file's data is its blocks in order, each a 32-bit length and the block packed on its own.
#include <algorithm>
#include <cstdio>
#include <cstring>
#include <string>
#include <vector>
#include <sys/stat.h>
#include <zlib.h>
#include <lzo/lzo1x.h>
#include <lzma.h>

typedef std::vector<unsigned char> Bytes;
enum { STORED = 0, LZ = 1, LZO = 2, LZMA = 4 };
static const int lzoReady = lzo_init();

// Unpacking speed of each method in MB/s, for the "speed" rule.
static double UnpackRate(int method) { return method == LZ ? 250 : method == LZO ? 500 : 50; }

struct Entry {
    std::string name;
    unsigned size, packed, method, crc, offset;
};

// size_t, uLongf and lzo_uint are all unsigned long here.
static void PackBlock(int method, const unsigned char* in, size_t n, Bytes& out) {
    size_t at = out.size(), len = n + n / 16 + 1024, cap = len;
    out.resize(at + 4 + len);
    unsigned char* dst = &out[at + 4];
    if (method == LZ) {
        compress2(dst, &len, in, n, 9);
    } else if (method == LZO) {
        Bytes work(LZO1X_1_MEM_COMPRESS);
        lzo1x_1_compress(in, n, dst, &len, &work[0]);
    } else if (method == LZMA) {
        len = 0;
        lzma_easy_buffer_encode(6, LZMA_CHECK_NONE, NULL, in, n, dst, &len, cap);
    } else {
        memcpy(dst, in, len = n);
    }
    unsigned length = len;
    memcpy(&out[at], &length, 4);
    out.resize(at + 4 + len);
}

static bool UnpackBlock(int method, const unsigned char* in, size_t n, unsigned char* out, size_t size) {
    size_t length = size, inPos = 0;
    uint64_t memlimit = UINT64_MAX;
    if (method == LZ) return uncompress(out, &length, in, n) == Z_OK && length == size;
    if (method == LZO) return lzo1x_decompress_safe(in, n, out, &length, NULL) == LZO_E_OK && length == size;
    length = 0;
    if (method == LZMA)
        return lzma_stream_buffer_decode(&memlimit, 0, NULL, in, &inPos, n, out, &length, size) == LZMA_OK && length == size;
    return n == size && memcpy(out, in, size);
}

static Bytes Pack(const Bytes& data, size_t blockSize, int method) {
    Bytes out;
    for (size_t at = 0; at < data.size(); at += blockSize)
        PackBlock(method, &data[at], std::min(blockSize, data.size() - at), out);
    return out;
}

// The rule: of the checked methods, the one that packs smallest (speed 0) or that loads fastest
// from a drive of that speed in MB/s; with none checked, stored.
static int Choose(const Bytes& data, int blockSize, int methods, int speed, Bytes& best) {
    int chosen = STORED;
    double bestCost = -1;
    for (int m = LZ; m <= LZMA; m <<= 1) {
        if (!(methods & m)) continue;
        Bytes packed = Pack(data, blockSize, m);
        double cost = speed ? packed.size() / (speed * 1e6) + data.size() / (UnpackRate(m) * 1e6) : packed.size();
        if (bestCost < 0 || cost < bestCost) {
            bestCost = cost;
            chosen = m;
            best.swap(packed);
        }
    }
    if (chosen == STORED) best = Pack(data, blockSize, STORED);
    return chosen;
}

static Bytes ReadFile(const char* path) {
    Bytes data;
    FILE* f = fopen(path, "rb");
    if (!f) return data;
    fseek(f, 0, SEEK_END);
    data.resize(ftell(f));
    fseek(f, 0, SEEK_SET);
    data.resize(fread(data.data(), 1, data.size(), f));
    fclose(f);
    return data;
}

class MFPacker {
public:
    std::string pak, names;
    unsigned blockSize;
    std::vector<Entry> files;

    // Reads the pak's directory; a file that is not a pak gives no files.
    void Read(const char* path) {
        pak = path;
        names.clear();
        files.clear();
        FILE* f = fopen(path, "rb");
        if (!f) return;
        char magic[4];
        unsigned count = 0, dir;
        if (fread(magic, 1, 4, f) == 4 && !memcmp(magic, "MFPK", 4) && fread(&blockSize, 4, 1, f) &&
            fread(&count, 4, 1, f) && fread(&dir, 4, 1, f) && !fseek(f, dir, SEEK_SET)) {
            for (unsigned i = 0; i < count; i++) {
                Entry e;
                unsigned length = 0;
                if (!fread(&length, 4, 1, f)) break;
                e.name.resize(length);
                if (fread(&e.name[0], 1, length, f) != length || fread(&e.size, 4, 5, f) != 5) break;
                files.push_back(e);
                names += e.name + '\0';
            }
        }
        fclose(f);
    }

    // Unpacks a file of the pak whole; true when it does and its CRC-32 agrees.
    const Entry* Unpack(const char* name, Bytes& data) {
        for (size_t i = 0; i < files.size(); i++) {
            const Entry& e = files[i];
            if (e.name != name) continue;
            Bytes packed(e.packed);
            FILE* f = fopen(pak.c_str(), "rb");
            bool ok = f && !fseek(f, e.offset, SEEK_SET) && fread(packed.data(), 1, e.packed, f) == e.packed;
            if (f) fclose(f);
            data.resize(e.size);
            size_t in = 0, out = 0;
            while (ok && out < e.size) {
                unsigned length = 0, size = std::min<size_t>(blockSize, e.size - out);
                ok = in + 4 <= packed.size() && (memcpy(&length, &packed[in], 4), in + 4 + length <= packed.size()) &&
                     UnpackBlock(e.method, &packed[in + 4], length, &data[out], size);
                in += 4 + length;
                out += size;
            }
            return ok && crc32(0, data.data(), data.size()) == e.crc ? &e : NULL;
        }
        return NULL;
    }
};

struct MFEngine {
    MFPacker* packer;
};

class CMMBlockPacker {
public:
    FILE* f;
    int blockSize;
    std::vector<Entry> files;

    CMMBlockPacker(const char* pak, int blockSize) : f(fopen(pak, "wb")), blockSize(blockSize) {
        fwrite("MFPK\0\0\0\0\0\0\0\0\0\0\0\0", 1, 16, f);
    }

    void Add(const char* path, const char* name, int methods, int speed) {
        Bytes data = ReadFile(path), packed;
        Entry e;
        e.name = name;
        e.size = data.size();
        e.method = Choose(data, blockSize, methods, speed, packed);
        e.packed = packed.size();
        e.crc = crc32(0, data.data(), data.size());
        e.offset = ftell(f);
        fwrite(packed.data(), 1, packed.size(), f);
        files.push_back(e);
    }

    // Finishes the pak: the directory, then the header that points at it.
    ~CMMBlockPacker() {
        unsigned header[3] = {(unsigned)blockSize, (unsigned)files.size(), (unsigned)ftell(f)};
        for (size_t i = 0; i < files.size(); i++) {
            unsigned length = files[i].name.size();
            fwrite(&length, 4, 1, f);
            fwrite(files[i].name.data(), 1, length, f);
            fwrite(&files[i].size, 4, 5, f);
        }
        fseek(f, 4, SEEK_SET);
        fwrite(header, 4, 3, f);
        fclose(f);
    }
};

extern "C" {

void* MFNew(unsigned size) { return operator new(size); }

void MFDelete(void* p) { operator delete(p); }

MFEngine* EngineCreate(MFEngine* engine) {
    engine->packer = new MFPacker();
    return engine;
}

void EngineDestroy(MFEngine* engine) { delete engine->packer; }

// The names of the pak's files, each ended by a 0 and the list by an empty name.
void PackerQueryNames(MFPacker* packer, char* pak, char** names) {
    packer->Read(pak);
    *names = &packer->names[0];
}

bool PackerCheckFile(MFPacker* packer, char* name, int* size, int* packed, int* method) {
    Bytes data;
    const Entry* e = packer->Unpack(name, data);
    if (e) *size = e->size, *packed = e->packed, *method = e->method;
    return e != NULL;
}

float PackerFileRatio(MFPacker*, char* file, int* blockSize, int* methods, int* speed, int* method, int* packed) {
    Bytes data = ReadFile(file), best;
    *method = Choose(data, *blockSize, *methods, *speed, best);
    *packed = best.size();
    return data.empty() ? 1 : (float)best.size() / data.size();
}

CMMBlockPacker* BlockPackerCreate(char* pak, int blockSize) { return new CMMBlockPacker(pak, blockSize); }

void BlockPackerAddFile(CMMBlockPacker* packer, char* file, char* name, int methods, int speed) {
    packer->Add(file, name, methods, speed);
}

void BlockPackerDestroy(CMMBlockPacker* packer) { delete packer; }

// Writes a file of the pak last read below dir under its stored path, making the folders it needs.
bool PackerExtractFile(MFPacker* packer, char* name, char* dir) {
    Bytes data;
    if (!packer->Unpack(name, data)) return false;
    std::string path = std::string(dir) + '/' + name;
    for (size_t i = 1; i < path.size(); i++) {
        if (path[i] != '/' && path[i] != '\\') continue;
        path[i] = '/';
        mkdir(path.substr(0, i).c_str(), 0777);
    }
    FILE* f = fopen(path.c_str(), "wb");
    bool ok = f && fwrite(data.data(), 1, data.size(), f) == data.size();
    if (f) fclose(f);
    return ok;
}
}
