/*
 * Stand-in for ECATMasterUtils.dll, the EtherCAT master runtime library whose ECAT_* entry points
 * 001_ECATCfg/src/ECATMasterUtils.cs imports. It simulates, in memory, a master and a network of
 * slaves; no network traffic, no device.
 *
 * Build (Linux; .NET loads it as libECATMasterUtils.dll.so beside the assembly):
 *   gcc -shared -fPIC -O2 -Wall -o <out>/libECATMasterUtils.dll.so stubs/ECATMasterUtils/ECATMasterUtils.c
 * stubs/ECATMasterUtils/ECATMasterUtils.targets does this after a project's build.
 *
 * Settings (environment, read at each ECAT_OnlineConnect):
 *   ECAT_SIM_NETWORK  path of the network file; unset: ECATSimNetwork.txt beside this library.
 *   ECAT_SIM_FOE_DIR  folder of the slaves' FoE files; unset: the folder of the network file.
 *                     Slave at position p keeps file "name" as <dir>/slave<p>_<name>.
 * Network file: one line per slave, in network order (position 0, 1, ...), five or six numbers
 * separated by blanks or commas, decimal or 0x-hex; '#' starts a comment, blank lines are skipped:
 *   vendorId productCode revisionNo previousSlave previousPort [mailboxProtocols]
 * previousSlave is the position of the slave this one hangs off (-1 or 0xFFFF for none: only the
 * first slave, which hangs off the master), previousPort that slave's port 0..3 (A..D; -1 for none),
 * mailboxProtocols those of EEPROM word 0x1C (4 CoE; 0 or missing for a slave without mailbox).
 * Example:  0x2 0x07D83052 0x00100000 -1 -1     # first slave
 *           0x2 0x03F03052 0x00100000  0  1     # behind port B of slave 0
 * Connect fails with ConnectionErr when the file can't be read, ResTopologyError when a line is bad.
 * commConf (as ECATMaster builds it): local "adapter,eni", gateway "ip:port,eni", remote
 * "...TCPIP:ip/port"; the host 0.0.0.0 gives ConnectionErr, an empty one InvalidCommConf, as does
 * an ENI that can't be read. Connect works in all three modes; nothing goes on the network.
 *
 * Simulation: slaveIdx arguments are auto-increment addresses (0, 0xFFFF, 0xFFFE, ... for positions
 * 0, 1, 2, ...; ECATSlave.AutoIncrAddr). Each slave has 4 KiB of ESC registers (station address
 * 0x10 = 1001 + position, or in local/gateway mode the <Info><PhysAddr> of the n-th <Slave> of the
 * ENI named after the last comma of the commConf; DL status 0x110 from the topology; AL status
 * 0x130 and AL status code 0x134 follow the state; a write to AL control 0x120 requests a state, an
 * unknown one fails: AL status error bit, code 0x0012), 1024 EEPROM words (identity at words 8..13,
 * the mailbox protocols at 0x1C, word 62 = 15: 16 Kbit; the scan reads the identity from there),
 * SDO and PDO values keyed by (index, subindex) (an SDO request without mailbox, a sync manager
 * size 0, gives ResServiceError; an SDO never written reads as ObjectNotFound, a PDO entry as
 * zeros), the last emergency (a slave with CoE records one when a requested state fails: code
 * 0xA000, PreOp to SafeOp not successful, when it stays in Init, PreOp or Boot, else 0xA001, SafeOp
 * to Op; error register 1; the AL status code in data bytes 0..1; the error count goes up), FoE
 * transfers (each progress call moves 64 KiB; a file that can't be opened ends in state Error with
 * FoE code 0x8001 not found / 0x8002 access denied, mbxError FoeError), and two logs of 256
 * records: init commands and debug lines (mask 1 info, 2 warning, 4 error). Timestamps are Unix
 * seconds. States change one AL step at a time (up one state, down directly, Boot only through
 * Init); each step logs the <InitCmd>s of that transition from the ENI: the master's (station
 * address 0; BeforeSlave ones before the slaves' steps, the others after them), and each slave's
 * own as Base records (Cmd, Adp, Ado, Data or DataLength, Comment), then its <Mailbox><CoE> ones as
 * CoE records (Index, SubIndex, Ccs, CompleteAccess, Data, Comment), with the slave's station
 * address. Without an ENI, or for a slave it lacks, a step logs one Base record, FPWR of AL
 * control. Transitions are numbered IP=0 PS=1 PI=2 SP=3 SO=4 SI=5 OS=6 OP=7 OI=8 IB=9 BI=10.
 * A zero or unknown handle gives NotConnected. Server version 1.1.0.0.
 *
 * ABI as imported: Cdecl; results and byte-sized enums uint8_t, ECATOnlineMode int32_t, .NET Boolean
 * a 4-byte int, strings UTF-16 (uint16_t), structs packed as declared. Marshal.SizeOf gives
 * TDebugLog 108 (the struct has no CharSet, so its ByValTStr is Ansi: 100 bytes), TInitCmdLog 61
 * (union of 10 bytes at offset 7, comment 32 Ansi bytes at 29), TScanNetworkSlave 16.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

enum { R_OK = 0, R_NOTIMPL = 1, R_INVARG = 2, R_NOTCONN = 3, R_CONNERR = 4, R_INVBUF = 5, R_INVCOMMCONF = 10,
	R_SERVICE = 40, R_TOPOLOGY = 47, R_NOSLAVE = 48, R_NOOBJ = 49 };
enum { S_INIT = 1, S_PREOP = 2, S_BOOT = 3, S_SAFEOP = 4, S_OP = 5, M_STOPPED = 7 };
enum { MODE_LOCAL = 0, MODE_GATEWAY = 1, MODE_REMOTE = 2 };
enum { FOE_PENDING, FOE_PROGRESS, FOE_ERROR, FOE_DONE };
enum { L_INFO = 1, L_WARN = 2, L_ERROR = 4 };

#define MAXV 128           /* ECAT_MAX_VALUE_LEN */
#define NREG 4096
#define NEEP 1024
#define LOGN 256
#define CHUNK 65536
#define REG_PHYS 0x10
#define REG_DLSTATUS 0x110
#define REG_ALCTL 0x120
#define REG_ALSTAT 0x130
#define REG_ALCODE 0x134
#define EEP_MBXPROTO 0x1C

#pragma pack(push, 1)
typedef struct { uint32_t timestamp, mask; char text[100]; } TDebugLog;
typedef struct {
	uint32_t timestamp;
	uint8_t result, transition, type;
	union {
		struct { uint8_t cmd; uint16_t adp, ado; } plain;
		struct { uint16_t index; uint8_t subindex, css, completeAccess; } coe;
		struct { int16_t opcode, driveNo, idn, elements, attribute; } soe;
	} info;
	uint16_t slavePhyAddress, datalen;
	uint8_t data[8];
	char comment[32];
} TInitCmdLog;
typedef struct { uint32_t vendorID, productCode, revisionNo; uint16_t previousSlave; int8_t previousPort; uint8_t pad; } TScanNetworkSlave;
#pragma pack(pop)
typedef char size_check[(sizeof(TDebugLog) == 108 && sizeof(TInitCmdLog) == 61 && sizeof(TScanNetworkSlave) == 16) ? 1 : -1];

typedef struct { int pdo, forced; uint16_t index; uint8_t sub; uint8_t val[MAXV], fval[MAXV]; } obj_t;

typedef struct {
	int prev, port;
	uint8_t reg[NREG];
	uint16_t eep[NEEP];
	obj_t *obj;
	int nobj;
	uint32_t emcyCnt;
	uint16_t emcyCode;
	uint8_t emcyReg, emcyData[5];
	char *eni, *enie;          /* content of its <Slave> element in the ENI, if any */
} slave_t;

typedef struct foe {
	struct foe *next;
	uint64_t id;
	uint16_t name[256];
	uint8_t dir, state, mbx;
	uint32_t size, left, err;
	FILE *src, *dst;
} foe_t;

typedef struct master {
	struct master *next;
	uint8_t state, target;
	slave_t *sl;
	int n;
	char *eni, *meni, *menie;  /* the ENI, the content of its <Master> element */
	char foedir[4096];
	foe_t *foe;
	uint64_t foeid;
	TDebugLog dlog[LOGN];
	TInitCmdLog ilog[LOGN];
	uint32_t dnext, inext;
} master_t;

static pthread_mutex_t mx = PTHREAD_MUTEX_INITIALIZER;
static master_t *masters;
static uintptr_t alIntf;
static const char *sname[] = { "UNKNOWN", "INIT", "PREOP", "BOOT", "SAFEOP", "OP", "FATAL", "STOPPED" };
static const uint8_t alcode[] = { 0, 1, 2, 3, 4, 8 };   /* ECATSlaveState -> AL status code */
/* TransitionType of one AL step [from][to] (ECATSlaveState values), -1 where there is none */
static const int8_t trans[6][6] = {
	{ -1, -1, -1, -1, -1, -1 }, { -1, -1, 0, 9, -1, -1 }, { -1, 2, -1, -1, 1, -1 },
	{ -1, 10, -1, -1, -1, -1 }, { -1, 5, 3, -1, -1, 4 }, { -1, 8, 7, -1, 6, -1 } };
static const char *tname[] = { "IP", "PS", "PI", "SP", "SO", "SI", "OS", "OP", "OI", "IB", "BI" };

/* ---- helpers */

static master_t *enter(uintptr_t h)
{
	master_t *m;
	pthread_mutex_lock(&mx);
	for (m = masters; m; m = m->next)
		if ((uintptr_t)m == h)
			return m;
	pthread_mutex_unlock(&mx);
	return NULL;
}

static uint8_t leave(uint8_t r)
{
	pthread_mutex_unlock(&mx);
	return r;
}

#define ENTER(h) master_t *m = enter(h); if (!m) return R_NOTCONN
#define SLAVE(i) slave_t *s = slave(m, i); if (!s) return leave(R_NOSLAVE)
#define VALUE(v, size) if (!(v)) return leave(R_INVBUF); if ((size) == 0 || (size) > MAXV) return leave(R_INVARG)

static slave_t *slave(master_t *m, uint16_t autoIncr)
{
	uint16_t pos = (uint16_t)(0u - autoIncr);
	return pos < m->n ? &m->sl[pos] : NULL;
}

static uint16_t rd16(const uint8_t *p) { return (uint16_t)(p[0] | p[1] << 8); }
static void wr16(uint8_t *p, uint16_t v) { p[0] = (uint8_t)v; p[1] = (uint8_t)(v >> 8); }
static uint32_t eep32(slave_t *s, int w) { return s->eep[w] | (uint32_t)s->eep[w + 1] << 16; }

static void utf8(char *o, size_t n, const uint16_t *s)
{
	size_t k = 0;
	for (; s && *s && k + 5 < n; s++) {
		uint32_t c = *s;
		if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) {
			c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00);
			s++;
		}
		if (c < 0x80)
			o[k++] = (char)c;
		else {
			int extra = c < 0x800 ? 1 : c < 0x10000 ? 2 : 3;
			o[k++] = (char)((0xF00 >> extra) | (c >> (6 * extra)));
			while (extra--)
				o[k++] = (char)(0x80 | ((c >> (6 * extra)) & 0x3F));
		}
	}
	o[k] = 0;
}

static void dlog(master_t *m, uint32_t mask, const char *fmt, ...)
{
	TDebugLog *r = &m->dlog[m->dnext++ % LOGN];
	va_list ap;
	memset(r, 0, sizeof *r);
	r->timestamp = (uint32_t)time(NULL);
	r->mask = mask;
	va_start(ap, fmt);
	vsnprintf(r->text, sizeof r->text, fmt, ap);
	va_end(ap);
}

static uint8_t ring_read(const void *ring, size_t esz, uint32_t next, uint32_t first, uint8_t max, void *out, uint8_t *num)
{
	uint32_t lo = next > LOGN ? next - LOGN : 0, i;
	if (!out && max)
		return R_INVBUF;
	if (first < lo || first > next)
		return R_INVARG;
	if (max)
		memset(out, 0, esz * max);
	*num = (uint8_t)(next - first < max ? next - first : max);
	for (i = 0; i < *num; i++)
		memcpy((char *)out + i * esz, (const char *)ring + (first + i) % LOGN * esz, esz);
	return R_OK;
}

/* content of the first element <name> (attributes allowed) in [p, end); *close: its end tag */
static char *elem(char *p, char *end, const char *name, char **close)
{
	char tag[32];
	size_t n = (size_t)snprintf(tag, sizeof tag, "<%s", name);
	for (; (p = strstr(p, tag)) && p < end; p += n)
		if ((p[n] == '>' || p[n] == ' ') && (p = strchr(p, '>'))) {
			snprintf(tag, sizeof tag, "</%s>", name);
			*close = strstr(++p, tag);
			return *close && *close <= end ? p : NULL;
		}
	return NULL;
}

/* an ENI number: decimal, 0x-hex or #x-hex */
static unsigned long num(const char *p)
{
	return p[0] == '#' && p[1] == 'x' ? strtoul(p + 2, NULL, 16) : strtoul(p, NULL, 0);
}

static unsigned long val(char *p, char *end, const char *name)
{
	char *e;
	return (p = elem(p, end, name, &e)) ? num(p) : 0;
}

/* the text of [p, end) with the XML entities replaced */
static void xml_text(char *o, size_t n, const char *p, const char *end)
{
	static const char *ent[] = { "&lt;", "<", "&gt;", ">", "&amp;", "&", "&quot;", "\"", "&apos;", "'" };
	size_t k = 0;
	int i;
	while (p < end && k + 1 < n) {
		for (i = 0; i < 10 && strncmp(p, ent[i], strlen(ent[i])); i += 2)
			;
		o[k++] = i < 10 ? *ent[i + 1] : *p;
		p += i < 10 ? strlen(ent[i]) : 1;
	}
	o[k] = 0;
}

static TInitCmdLog *ilog(master_t *m, int t, uint16_t phys)
{
	TInitCmdLog *r = &m->ilog[m->inext++ % LOGN];
	memset(r, 0, sizeof *r);
	r->timestamp = (uint32_t)time(NULL);
	r->transition = (uint8_t)t;
	r->slavePhyAddress = phys;
	return r;
}

/* Logs the <InitCmd> elements of transition t in [p, end), leaving out those in [skip, skipEnd):
   type 0 Base (cmd, adp, ado), 1 CoE (index, subindex, ccs, CompleteAccess); before >= 0 takes
   only the master's commands whose BeforeSlave is that. */
static void eni_cmds(master_t *m, char *p, char *end, char *skip, char *skipEnd, int type, int t, int before, uint16_t phys)
{
	char *c, *e, *v, *ve;
	int i, match;
	for (; (c = elem(p, end, "InitCmd", &e)); p = e) {
		for (match = 0, v = c; (v = elem(v, e, "Transition", &ve)); v = ve)
			match |= ve - v == 2 && !memcmp(v, tname[t], 2);
		if (!match || (skip && c > skip && c < skipEnd) ||
			(before >= 0 && before != ((v = elem(c, e, "BeforeSlave", &ve)) && (*v == 't' || *v == '1'))))
			continue;
		TInitCmdLog *r = ilog(m, t, phys);
		r->type = (uint8_t)type;
		if (type == 0) {
			r->info.plain.cmd = (uint8_t)val(c, e, "Cmd");
			r->info.plain.adp = (uint16_t)val(c, e, "Adp");
			r->info.plain.ado = (uint16_t)val(c, e, "Ado");
		}
		else {
			r->info.coe.index = (uint16_t)val(c, e, "Index");
			r->info.coe.subindex = (uint8_t)val(c, e, "SubIndex");
			r->info.coe.css = (uint8_t)val(c, e, "Ccs");
			for (v = c - 1; *v != '<'; v--)
				;
			r->info.coe.completeAccess = (v = strstr(v, "CompleteAccess=\"")) && v < c && (v[16] == 't' || v[16] == '1');
		}
		if ((v = elem(c, e, "DataLength", &ve)))
			r->datalen = (uint16_t)num(v);
		else if ((v = elem(c, e, "Data", &ve))) {
			r->datalen = (uint16_t)((ve - v) / 2);
			for (i = 0; i < 8 && i < r->datalen; i++) {
				char h[3] = { v[2 * i], v[2 * i + 1], 0 };
				r->data[i] = (uint8_t)strtoul(h, NULL, 16);
			}
		}
		if ((v = elem(c, e, "Comment", &ve)))
			xml_text(r->comment, sizeof r->comment, v, ve);
	}
}

static int slave_state(slave_t *s)
{
	switch (s->reg[REG_ALSTAT] & 0x0F) {
	case 1: return S_INIT;
	case 2: return S_PREOP;
	case 3: return S_BOOT;
	case 4: return S_SAFEOP;
	case 8: return S_OP;
	}
	return 0;
}

/* The next step of the AL state machine from cur to tgt: up one state at a time, down directly,
   Boot only through Init. */
static int next_state(int cur, int tgt)
{
	if (cur == S_BOOT || (tgt == S_BOOT && cur != S_INIT))
		return S_INIT;
	if (tgt == S_BOOT || tgt < cur)
		return tgt;
	return cur == S_INIT ? S_PREOP : cur == S_PREOP ? S_SAFEOP : S_OP;
}

/* Walks the slave to tgt; each step logs the slave's init commands of that transition from the
   ENI (its own, then its mailbox's CoE ones), or without an ENI entry one writing AL control. */
static void set_state(master_t *m, slave_t *s, int tgt)
{
	int cur = slave_state(s), nxt;
	uint16_t phys = rd16(s->reg + REG_PHYS);
	char *mb, *mbe = NULL, *coe, *coee;
	if (cur < S_INIT)
		cur = S_INIT;
	while (cur != tgt) {
		nxt = next_state(cur, tgt);
		if (s->eni) {
			mb = elem(s->eni, s->enie, "Mailbox", &mbe);
			eni_cmds(m, s->eni, s->enie, mb, mbe, 0, trans[cur][nxt], -1, phys);
			if (mb && (coe = elem(mb, mbe, "CoE", &coee)))
				eni_cmds(m, coe, coee, NULL, NULL, 1, trans[cur][nxt], -1, phys);
		}
		else {
			TInitCmdLog *r = ilog(m, trans[cur][nxt], phys);
			r->info.plain.cmd = 5;             /* FPWR */
			r->info.plain.adp = phys;
			r->info.plain.ado = REG_ALCTL;
			r->datalen = 2;
			r->data[0] = alcode[nxt];
			snprintf(r->comment, sizeof r->comment, "AL control %s", sname[nxt]);
		}
		dlog(m, L_INFO, "Slave %u: %s -> %s", phys, sname[cur], sname[nxt]);
		cur = nxt;
	}
	wr16(s->reg + REG_ALSTAT, alcode[tgt]);
	wr16(s->reg + REG_ALCODE, 0);
}

static obj_t *find_obj(slave_t *s, int pdo, uint16_t index, uint8_t sub, int create)
{
	int i;
	obj_t *o;
	for (i = 0; i < s->nobj; i++)
		if (s->obj[i].pdo == pdo && s->obj[i].index == index && s->obj[i].sub == sub)
			return &s->obj[i];
	if (!create || !(o = realloc(s->obj, (s->nobj + 1) * sizeof *o)))
		return NULL;
	s->obj = o;
	o += s->nobj++;
	memset(o, 0, sizeof *o);
	o->pdo = pdo;
	o->index = index;
	o->sub = sub;
	return o;
}

static void foe_close(foe_t *f)
{
	if (f->src)
		fclose(f->src);
	if (f->dst)
		fclose(f->dst);
	f->src = f->dst = NULL;
}

static void free_master(master_t *m)
{
	int i;
	while (m->foe) {
		foe_t *f = m->foe;
		m->foe = f->next;
		foe_close(f);
		free(f);
	}
	for (i = 0; i < m->n; i++)
		free(m->sl[i].obj);
	free(m->sl);
	free(m->eni);
	free(m);
}

static uint8_t load_network(master_t *m, const char *path)
{
	char line[512], *c;
	long v[6];
	int i, k, p;
	FILE *f = fopen(path, "r");
	if (!f)
		return R_CONNERR;
	while (fgets(line, sizeof line, f)) {
		if ((c = strchr(line, '#')))
			*c = 0;
		for (c = line; *c; c++)
			if (*c == ',')
				*c = ' ';
		v[5] = 0;
		k = sscanf(line, "%li %li %li %li %li %li", &v[0], &v[1], &v[2], &v[3], &v[4], &v[5]);
		if (k == EOF)
			continue;
		if (k >= 5 && v[3] == 0xFFFF)
			v[3] = -1;
		if (k < 5 || (m->n == 0 ? (v[3] != -1 || v[4] != -1) : (v[3] < 0 || v[3] >= m->n || v[4] < 0 || v[4] > 3))) {
			fclose(f);
			return R_TOPOLOGY;
		}
		slave_t *sl = realloc(m->sl, (m->n + 1) * sizeof *sl), *s;
		if (!sl) {
			fclose(f);
			return R_CONNERR;
		}
		m->sl = sl;
		s = &sl[m->n];
		memset(s, 0, sizeof *s);
		s->prev = (int)v[3];
		s->port = (int)v[4];
		for (i = 0; i < 3; i++) {
			s->eep[8 + 2 * i] = (uint16_t)v[i];
			s->eep[9 + 2 * i] = (uint16_t)((unsigned long)v[i] >> 16);
		}
		s->eep[62] = 15;
		s->eep[EEP_MBXPROTO] = (uint16_t)v[5];
		wr16(s->reg + REG_PHYS, (uint16_t)(1001 + m->n));
		wr16(s->reg + REG_ALSTAT, alcode[S_INIT]);
		m->n++;
	}
	fclose(f);
	/* DL status: port 0 and every port another slave hangs off have a link (open, communication
	   stable); the others are closed loops */
	for (i = 0; i < m->n; i++) {
		uint16_t dl = 0x0001;
		for (p = 0; p < 4; p++) {
			int link = p == 0;
			for (k = i + 1; k < m->n; k++)
				link |= m->sl[k].prev == i && m->sl[k].port == p;
			dl |= link ? (1 << (4 + p)) | (2 << (8 + 2 * p)) : 1 << (8 + 2 * p);
		}
		wr16(m->sl[i].reg + REG_DLSTATUS, dl);
	}
	return R_OK;
}

/* The ENI, kept for the connection: the content of its <Master> and of each <Slave> element, in
   slave order, and each slave's station address from its <Info><PhysAddr>. */
static uint8_t load_eni(master_t *m, const char *path)
{
	FILE *f = fopen(path, "rb");
	char *buf, *p, *c, *e, *x;
	long len;
	int i = 0;
	if (!f)
		return R_INVCOMMCONF;
	fseek(f, 0, SEEK_END);
	len = ftell(f);
	rewind(f);
	if (len < 0 || !(buf = calloc(1, (size_t)len + 1))) {
		fclose(f);
		return R_INVCOMMCONF;
	}
	if (fread(buf, 1, (size_t)len, f) != (size_t)len)
		*buf = 0;
	fclose(f);
	m->eni = buf;
	m->meni = elem(buf, buf + len, "Master", &m->menie);
	for (p = buf; (c = elem(p, buf + len, "Slave", &e)); p = e, i++)
		if (i < m->n) {
			m->sl[i].eni = c;
			m->sl[i].enie = e;
			if ((c = elem(c, e, "Info", &x)) && (c = elem(c, x, "PhysAddr", &x)))
				wr16(m->sl[i].reg + REG_PHYS, (uint16_t)num(c));
		}
	if (i != m->n)
		dlog(m, L_WARN, "ENI has %d slaves, network %d", i, m->n);
	return R_OK;
}

/* ---- connection */

uint8_t ECAT_OnlineConnect(int32_t mode, const uint16_t *commConf, uint8_t masterIdx, uintptr_t *out_onlineHandle)
{
	char conf[4096], path[4096], *p;
	const char *env;
	Dl_info dl;
	master_t *m;
	uint8_t r;

	*out_onlineHandle = 0;
	if (mode < MODE_LOCAL || mode > MODE_REMOTE)
		return R_INVARG;
	if (!commConf)
		return R_INVCOMMCONF;
	utf8(conf, sizeof conf, commConf);
	if (mode != MODE_LOCAL) {
		/* host: gateway "ip:port,eni", remote "...TCPIP:ip/port" */
		char host[64];
		p = mode == MODE_REMOTE && strstr(conf, "TCPIP:") ? strstr(conf, "TCPIP:") + 6 : conf;
		snprintf(host, sizeof host, "%.*s", (int)strcspn(p, ":/,"), p);
		if (!*host)
			return R_INVCOMMCONF;
		if (!strcmp(host, "0.0.0.0"))
			return R_CONNERR;
	}
	if ((env = getenv("ECAT_SIM_NETWORK")) && *env)
		snprintf(path, sizeof path, "%s", env);
	else if (dladdr((void *)ECAT_OnlineConnect, &dl) && dl.dli_fname) {
		snprintf(path, sizeof path, "%s", dl.dli_fname);
		p = strrchr(path, '/');
		p = p ? p + 1 : path;
		snprintf(p, sizeof path - (size_t)(p - path), "ECATSimNetwork.txt");
	}
	else
		return R_CONNERR;
	if (!(m = calloc(1, sizeof *m)))
		return R_CONNERR;
	m->state = m->target = S_INIT;
	if ((env = getenv("ECAT_SIM_FOE_DIR")) && *env)
		snprintf(m->foedir, sizeof m->foedir, "%s", env);
	else {
		snprintf(m->foedir, sizeof m->foedir, "%s", path);
		if ((p = strrchr(m->foedir, '/')))
			p[p == m->foedir] = 0;      /* "/x" -> "/", "a/x" -> "a" */
		else
			strcpy(m->foedir, ".");
	}
	r = load_network(m, path);
	if (r == R_OK && mode != MODE_REMOTE && (p = strrchr(conf, ',')) && p[1])
		r = load_eni(m, p + 1);
	if (r != R_OK) {
		free_master(m);
		return r;
	}
	dlog(m, L_INFO, "Master %u connected (%s), %d slaves", masterIdx,
		mode == MODE_LOCAL ? "local" : mode == MODE_GATEWAY ? "gateway" : "remote", m->n);
	pthread_mutex_lock(&mx);
	m->next = masters;
	masters = m;
	pthread_mutex_unlock(&mx);
	*out_onlineHandle = (uintptr_t)m;
	return R_OK;
}

uint8_t ECAT_OnlineDisconnect(uintptr_t onlineHandle)
{
	master_t **pp;
	ENTER(onlineHandle);
	for (pp = &masters; *pp != m; pp = &(*pp)->next)
		;
	*pp = m->next;
	free_master(m);
	return leave(R_OK);
}

uint8_t ECAT_GetServerVersion(uintptr_t onlineHandle, uint8_t *version)
{
	ENTER(onlineHandle);
	if (!version)
		return leave(R_INVBUF);
	version[0] = 1;
	version[1] = 1;
	version[2] = version[3] = 0;
	return leave(R_OK);
}

uint8_t ECAT_SetAlFrameworkIntf(uintptr_t intf)
{
	alIntf = intf;
	return R_OK;
}

uint8_t ECAT_GetNetworkAdapters(void **array)
{
	/* a SAFEARRAY of BSTRs: COM, which does not exist here */
	if (array)
		*array = NULL;
	return R_NOTIMPL;
}

/* ---- states */

uint8_t ECAT_GetMasterState(uintptr_t onlineHandle, uint8_t *out_state)
{
	ENTER(onlineHandle);
	*out_state = m->state;
	return leave(R_OK);
}

/* Steps the master and all slaves to the state; each step logs the master's ENI init commands of
   that transition, BeforeSlave ones before the slaves' and the others after them. */
uint8_t ECAT_SetMasterState(uintptr_t onlineHandle, uint8_t state)
{
	int i, cur, tgt = state == M_STOPPED ? S_INIT : state, nxt;
	ENTER(onlineHandle);
	if (state != S_INIT && state != S_PREOP && state != S_SAFEOP && state != S_OP && state != M_STOPPED)
		return leave(R_INVARG);
	dlog(m, L_INFO, "Master: %s -> %s", sname[m->state], sname[state]);
	m->target = state;
	for (cur = m->state == M_STOPPED ? S_INIT : m->state; cur != tgt; cur = nxt) {
		nxt = next_state(cur, tgt);
		if (m->meni)
			eni_cmds(m, m->meni, m->menie, NULL, NULL, 0, trans[cur][nxt], 1, 0);
		for (i = 0; i < m->n; i++)
			set_state(m, &m->sl[i], nxt);
		if (m->meni)
			eni_cmds(m, m->meni, m->menie, NULL, NULL, 0, trans[cur][nxt], 0, 0);
	}
	for (i = 0; i < m->n; i++)
		set_state(m, &m->sl[i], tgt);
	m->state = state;
	return leave(R_OK);
}

uint8_t ECAT_GetFullMasterState(uintptr_t onlineHandle, uint8_t *out_state, uint8_t *out_targetState,
	uint8_t *out_dcState, uint8_t *out_netState, int32_t *out_drivesClock)
{
	ENTER(onlineHandle);
	*out_state = m->state;
	*out_targetState = m->target;
	*out_dcState = 5;       /* ECATDCState.NotUsed */
	*out_netState = 1;      /* ECATNetworkState.OK */
	*out_drivesClock = 0;
	return leave(R_OK);
}

uint8_t ECAT_GetSlaveState(uintptr_t onlineHandle, uint16_t slaveIdx, uint8_t *out_state)
{
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	*out_state = (uint8_t)slave_state(s);
	return leave(R_OK);
}

uint8_t ECAT_SetSlaveState(uintptr_t onlineHandle, uint16_t slaveIdx, uint8_t state)
{
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	if (state < S_INIT || state > S_OP)
		return leave(R_INVARG);
	set_state(m, s, state);
	return leave(R_OK);
}

uint8_t ECAT_GetRedundancyState(uintptr_t onlineHandle, int32_t *isConfigured, int32_t *isActive,
	uint16_t *numSlavesFront, uint16_t *numSlavesBack)
{
	ENTER(onlineHandle);
	*isConfigured = *isActive = 0;
	*numSlavesFront = (uint16_t)m->n;
	*numSlavesBack = 0;
	return leave(R_OK);
}

/* ---- registers and EEPROM */

uint8_t ECAT_ReadReg(uintptr_t onlineHandle, uint16_t slaveIdx, uint16_t address, uint16_t size, uint8_t *value)
{
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	VALUE(value, size);
	if (address + size > NREG)
		return leave(R_INVARG);
	memcpy(value, s->reg + address, size);
	return leave(R_OK);
}

uint8_t ECAT_WriteReg(uintptr_t onlineHandle, uint16_t slaveIdx, uint16_t address, uint16_t size, const uint8_t *value)
{
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	VALUE(value, size);
	if (address + size > NREG)
		return leave(R_INVARG);
	memcpy(s->reg + address, value, size);
	if (address <= REG_ALCTL && address + size > REG_ALCTL) {
		int req = 0, i;
		for (i = S_INIT; i <= S_OP; i++)
			if (alcode[i] == (s->reg[REG_ALCTL] & 0x0F))
				req = i;
		if (req)
			set_state(m, s, req);
		else {
			s->reg[REG_ALSTAT] |= 0x10;
			wr16(s->reg + REG_ALCODE, 0x0012);   /* unknown requested state */
			dlog(m, L_ERROR, "Slave %u: unknown requested state 0x%02X", rd16(s->reg + REG_PHYS), s->reg[REG_ALCTL]);
			if (s->eep[EEP_MBXPROTO] & 4) {  /* CoE: an emergency for the failed transition */
				s->emcyCnt++;
				s->emcyCode = slave_state(s) < S_SAFEOP ? 0xA000 : 0xA001;
				s->emcyReg = 0x01;
				memset(s->emcyData, 0, sizeof s->emcyData);
				memcpy(s->emcyData, s->reg + REG_ALCODE, 2);
			}
		}
	}
	return leave(R_OK);
}

uint8_t ECAT_ReadEEPROM(uintptr_t onlineHandle, uint16_t slaveIdx, uint32_t address, uint32_t *value)
{
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	if (address >= NEEP)
		return leave(R_INVARG);
	*value = s->eep[address] | (address + 1 < NEEP ? (uint32_t)s->eep[address + 1] << 16 : 0);
	return leave(R_OK);
}

uint8_t ECAT_WriteEEPROM(uintptr_t onlineHandle, uint16_t slaveIdx, uint32_t address, uint16_t value)
{
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	if (address >= NEEP)
		return leave(R_INVARG);
	s->eep[address] = value;
	return leave(R_OK);
}

/* ---- SDO and PDO */

/* an SDO request without the mailbox sync managers (size 0) fails with ResServiceError */
static int no_mailbox(master_t *m, slave_t *s, uint16_t sendSyncmSize, uint16_t recvSyncmSize)
{
	if (sendSyncmSize && recvSyncmSize)
		return 0;
	dlog(m, L_ERROR, "Slave %u: SDO request without mailbox", rd16(s->reg + REG_PHYS));
	return 1;
}

uint8_t ECAT_ReadSDO(uintptr_t onlineHandle, uint16_t slaveIdx, uint16_t sendSyncmRegister, uint16_t sendSyncmSize,
	uint16_t recvSyncmRegister, uint16_t recvSyncmSize, uint16_t objIndex, uint8_t objSubindex, uint16_t size, uint8_t *value)
{
	obj_t *o;
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	(void)sendSyncmRegister; (void)recvSyncmRegister;
	VALUE(value, size);
	if (no_mailbox(m, s, sendSyncmSize, recvSyncmSize))
		return leave(R_SERVICE);
	if (!(o = find_obj(s, 0, objIndex, objSubindex, 0))) {
		dlog(m, L_ERROR, "Slave %u: SDO upload 0x%04X:%02X: object not found", rd16(s->reg + REG_PHYS), objIndex, objSubindex);
		return leave(R_NOOBJ);
	}
	memcpy(value, o->val, size);
	return leave(R_OK);
}

uint8_t ECAT_WriteSDO(uintptr_t onlineHandle, uint16_t slaveIdx, uint16_t sendSyncmRegister, uint16_t sendSyncmSize,
	uint16_t recvSyncmRegister, uint16_t recvSyncmSize, uint16_t objIndex, uint8_t objSubindex, uint16_t size, const uint8_t *value)
{
	obj_t *o;
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	(void)sendSyncmRegister; (void)recvSyncmRegister;
	VALUE(value, size);
	if (no_mailbox(m, s, sendSyncmSize, recvSyncmSize))
		return leave(R_SERVICE);
	if (!(o = find_obj(s, 0, objIndex, objSubindex, 1)))
		return leave(R_INVBUF);
	memset(o->val, 0, MAXV);
	memcpy(o->val, value, size);
	return leave(R_OK);
}

uint8_t ECAT_ReadPDOEntry(uintptr_t onlineHandle, uint16_t slaveIdx, uint16_t objIndex, uint8_t objSubindex,
	uint16_t size, uint8_t *value, int32_t *forced)
{
	obj_t *o;
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	VALUE(value, size);
	o = find_obj(s, 1, objIndex, objSubindex, 0);
	*forced = o && o->forced;
	if (o)
		memcpy(value, o->forced ? o->fval : o->val, size);
	else
		memset(value, 0, size);
	return leave(R_OK);
}

uint8_t ECAT_WritePDOEntry(uintptr_t onlineHandle, uint8_t mode, uint16_t slaveIdx, uint16_t objIndex,
	uint8_t objSubindex, uint16_t size, const uint8_t *value)
{
	obj_t *o;
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	VALUE(value, size);
	if (mode > 2)
		return leave(R_INVARG);
	if (!(o = find_obj(s, 1, objIndex, objSubindex, 1)))
		return leave(R_INVBUF);
	if (mode == 0) {                /* ecatPdo_WriteOnce: the process value; a force still wins */
		memset(o->val, 0, MAXV);
		memcpy(o->val, value, size);
	}
	else if (mode == 1) {           /* ecatPdo_EnableForce */
		memset(o->fval, 0, MAXV);
		memcpy(o->fval, value, size);
		o->forced = 1;
	}
	else                            /* ecatPdo_DisableForce */
		o->forced = 0;
	return leave(R_OK);
}

uint8_t ECAT_GetSlaveLastEmergency(uintptr_t onlineHandle, uint16_t slaveIdx, uint32_t *out_erroCnt,
	uint16_t *out_lastEmergencyCode, uint8_t *out_lastEmergencyReg, uint8_t *out_lastEmergencyData)
{
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	if (!out_lastEmergencyData)
		return leave(R_INVBUF);
	*out_erroCnt = s->emcyCnt;
	*out_lastEmergencyCode = s->emcyCode;
	*out_lastEmergencyReg = s->emcyReg;
	memcpy(out_lastEmergencyData, s->emcyData, 5);
	return leave(R_OK);
}

/* ---- scan */

uint8_t ECAT_ScanNetwork(uintptr_t onlineHandle, uint32_t maxSlaves, TScanNetworkSlave *slaves, uint16_t *count)
{
	int i;
	ENTER(onlineHandle);
	*count = (uint16_t)m->n;
	if ((uint32_t)m->n > maxSlaves || (!slaves && m->n))
		return leave(R_INVBUF);
	for (i = 0; i < m->n; i++) {
		slave_t *s = &m->sl[i];
		memset(&slaves[i], 0, sizeof slaves[i]);
		slaves[i].vendorID = eep32(s, 8);
		slaves[i].productCode = eep32(s, 10);
		slaves[i].revisionNo = eep32(s, 12);
		slaves[i].previousSlave = (uint16_t)s->prev;   /* -1 -> 0xFFFF */
		slaves[i].previousPort = (int8_t)s->port;
	}
	dlog(m, L_INFO, "Scan network: %d slaves", m->n);
	return leave(R_OK);
}

/* ---- FoE */

uint8_t ECAT_StartFoEDownload(uintptr_t onlineHandle, uint16_t slaveIdx, const uint16_t *filename, uint8_t direction,
	uint32_t password, uint64_t *foeHandle)
{
	char host[4096], side[4096 + 4096 + 32];
	const char *base;
	foe_t *f;
	int i;
	ENTER(onlineHandle);
	SLAVE(slaveIdx);
	(void)password;
	if (!filename || !*filename || direction > 1)
		return leave(R_INVARG);
	if (!(f = calloc(1, sizeof *f)))
		return leave(R_INVBUF);
	for (i = 0; i < 255 && filename[i]; i++)
		f->name[i] = filename[i];
	utf8(host, sizeof host, filename);
	base = strrchr(host, '/') ? strrchr(host, '/') + 1 : host;
	snprintf(side, sizeof side, "%s/slave%d_%s", m->foedir, (int)(s - m->sl), base);
	f->id = ++m->foeid;
	f->dir = direction;
	f->next = m->foe;
	m->foe = f;
	if (!(f->src = fopen(direction == 0 ? host : side, "rb")))
		f->err = 0x8001;                    /* not found */
	else if (!(f->dst = fopen(direction == 0 ? side : host, "wb")))
		f->err = 0x8002;                    /* access denied */
	else {
		fseek(f->src, 0, SEEK_END);
		f->size = f->left = (uint32_t)ftell(f->src);
		rewind(f->src);
	}
	if (f->err) {
		f->state = FOE_ERROR;
		f->mbx = 0x05;                      /* ECATMBXError.FoeError */
		dlog(m, L_ERROR, "FoE %s %s: error 0x%04X", direction == 0 ? "download" : "upload", base, f->err);
	}
	else
		dlog(m, L_INFO, "FoE %s %s: %u bytes", direction == 0 ? "download" : "upload", base, f->size);
	*foeHandle = f->id;
	return leave(R_OK);
}

uint8_t ECAT_FoEDownloadProgress(uintptr_t onlineHandle, uint64_t foeHandle, uint16_t *filename, uint16_t filenameSize,
	uint8_t *state, uint8_t *direction, uint32_t *fileSize, uint32_t *dataLeftSize, uint32_t *errorCode, uint8_t *mbxError)
{
	static char buf[CHUNK];
	foe_t *f;
	int i;
	ENTER(onlineHandle);
	for (f = m->foe; f && f->id != foeHandle; f = f->next)
		;
	if (!f)
		return leave(R_INVARG);
	if (f->state == FOE_PENDING || f->state == FOE_PROGRESS) {
		size_t k = f->left < CHUNK ? f->left : CHUNK;
		if (fread(buf, 1, k, f->src) != k || fwrite(buf, 1, k, f->dst) != k) {
			f->state = FOE_ERROR;
			f->err = 0x8003;                /* disk full */
			f->mbx = 0x05;
		}
		else {
			f->left -= (uint32_t)k;
			f->state = f->left ? FOE_PROGRESS : FOE_DONE;
		}
		if (f->state != FOE_PROGRESS) {
			foe_close(f);
			dlog(m, f->state == FOE_DONE ? L_INFO : L_ERROR, "FoE %llu: %s", (unsigned long long)f->id, f->state == FOE_DONE ? "done" : "write error");
		}
	}
	if (filename && filenameSize) {
		for (i = 0; i < filenameSize - 1 && f->name[i]; i++)
			filename[i] = f->name[i];
		filename[i] = 0;
	}
	*state = f->state;
	*direction = f->dir;
	*fileSize = f->size;
	*dataLeftSize = f->left;
	*errorCode = f->err;
	*mbxError = f->mbx;
	return leave(R_OK);
}

uint8_t ECAT_StopFoEDownload(uintptr_t onlineHandle, uint64_t foeHandle)
{
	foe_t **pp, *f;
	ENTER(onlineHandle);
	for (pp = &m->foe; *pp && (*pp)->id != foeHandle; pp = &(*pp)->next)
		;
	if (!(f = *pp))
		return leave(R_INVARG);
	*pp = f->next;
	foe_close(f);
	if (f->state == FOE_PENDING || f->state == FOE_PROGRESS)
		dlog(m, L_WARN, "FoE %llu: aborted", (unsigned long long)f->id);
	free(f);
	return leave(R_OK);
}

/* ---- logs */

uint8_t ECAT_GetInitCmdLogStatus(uintptr_t onlineHandle, uint32_t *firstIdx, uint32_t *lastIdx)
{
	ENTER(onlineHandle);
	*firstIdx = m->inext > LOGN ? m->inext - LOGN : 0;
	*lastIdx = m->inext;
	return leave(R_OK);
}

uint8_t ECAT_ReadInitCmdLogs(uintptr_t onlineHandle, uint32_t firstIdx, uint8_t maxRecords, TInitCmdLog *logs, uint8_t *numRecords)
{
	ENTER(onlineHandle);
	return leave(ring_read(m->ilog, sizeof *logs, m->inext, firstIdx, maxRecords, logs, numRecords));
}

uint8_t ECAT_GetDebugLogStatus(uintptr_t onlineHandle, uint32_t *firstIdx, uint32_t *lastIdx)
{
	ENTER(onlineHandle);
	*firstIdx = m->dnext > LOGN ? m->dnext - LOGN : 0;
	*lastIdx = m->dnext;
	return leave(R_OK);
}

uint8_t ECAT_ReadDebugLogs(uintptr_t onlineHandle, uint32_t firstIdx, uint8_t maxRecords, TDebugLog *logs, uint8_t *numRecords)
{
	ENTER(onlineHandle);
	return leave(ring_read(m->dlog, sizeof *logs, m->dnext, firstIdx, maxRecords, logs, numRecords));
}
