#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, for this project's tests and example.

Usage: python3 sql_server.py PORT
Listens on 127.0.0.1:PORT and speaks TDS 7.4 as far as Mono's System.Data.SqlClient uses it:
login, SQL batches, RPC calls (stored procedures, sp_executesql), output parameters,
transactions and SqlBulkCopy. The data is kept in an in-memory SQLite database. At start it runs
../../db/schema.sql: tables are created and each CREATE PROCEDURE is kept by name; a call runs
the procedure's statements on SQLite with the call's parameters bound by name. What only SQL
Server has (getdate, SCOPE_IDENTITY, CONCAT, the XML of EP_GenerateXml) is given as SQLite
functions. Every column goes back as nvarchar. Prints "listening on 127.0.0.1:PORT" when ready.
"""
import datetime, os, re, socketserver, sqlite3, struct, sys, threading
from xml.sax.saxutils import quoteattr

DB = 'file:ccd?mode=memory&cache=shared'
COLLATION = bytes.fromhex('0904d00034')
LOCK = threading.Lock()  # one message runs at a time: SQLite's shared cache fails, not waits, on a lock
PROCS = {}  # lower-case name -> (name, [(param, type, default, output)], [statements])
DONE, DONEPROC, DONEINPROC = 0xFD, 0xFE, 0xFF
CURCMD = {'SELECT': 0xC1, 'INSERT': 0xC3, 'DELETE': 0xC4, 'UPDATE': 0xC5}


class SqlError(Exception):
    def __init__(self, number, message):
        super().__init__(message)
        self.number = number


def split_sql(text, sep=';'):
    """Splits text on sep outside quotes."""
    parts, cur, quoted = [], '', False
    for ch in text:
        if ch == "'":
            quoted = not quoted
        if ch == sep and not quoted:
            parts.append(cur)
            cur = ''
        else:
            cur += ch
    return [p.strip() for p in parts + [cur] if p.strip()]


def fmt_date(d):
    return d.strftime('%Y-%m-%d %H:%M:%S.%f')[:-3]


def convert(v, sqltype):
    """Converts a value to a column's or parameter's declared type, as SQL Server does."""
    t = sqltype.lower().split('(')[0].strip()
    if isinstance(v, datetime.datetime):
        v = fmt_date(v)
    if v is None:
        return v
    if t in ('int', 'bigint', 'smallint', 'tinyint', 'bit'):
        s = str(v).strip().lower()
        try:
            n = 1 if s == 'true' else 0 if s == 'false' else int(float(s))
        except ValueError:
            raise SqlError(245, "Conversion failed when converting the nvarchar value '%s' to data type %s." % (v, t))
        return int(n != 0) if t == 'bit' else n
    if t in ('datetime', 'date', 'smalldatetime', 'datetime2'):
        for f in ('%Y-%m-%d %H:%M:%S.%f', '%Y-%m-%d %H:%M:%S', '%Y-%m-%dT%H:%M:%S.%f', '%Y-%m-%dT%H:%M:%S',
                  '%Y-%m-%d', '%Y%m%d', '%m/%d/%Y %I:%M:%S %p', '%m/%d/%Y %H:%M:%S', '%m/%d/%Y'):
            try:
                return fmt_date(datetime.datetime.strptime(str(v).strip(), f))
            except ValueError:
                pass
        raise SqlError(241, 'Conversion failed when converting date and/or time from character string.')
    return v


def load_schema(db, path):
    sql = re.sub(r'--[^\n]*', '', open(path, encoding='utf-8').read())
    for batch in re.split(r'^\s*GO\s*$', sql, flags=re.M | re.I):
        m = re.match(r'\s*CREATE\s+PROC(?:EDURE)?\s+(?:dbo\.)?(\w+)(.*?)\bAS\b(.*)', batch, re.S | re.I)
        if m:
            params = [(p, t, None if d.upper() in ('', 'NULL') else d.strip("'"), bool(o)) for p, t, d, o in re.findall(
                r"@(\w+)\s+(\w+(?:\s*\([^)]*\))?)(?:\s*=\s*('[^']*'|[\w.-]+))?(\s+OUT(?:PUT)?)?", m.group(2), re.I)]
            PROCS[m.group(1).lower()] = (m.group(1), params, split_sql(m.group(3)))
        elif batch.strip():
            batch = re.sub(r'\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)', 'INTEGER', batch, flags=re.I)
            db.executescript(re.sub(r'\(\s*max\s*\)', '', batch, flags=re.I))


def bvarchar(s):
    return bytes([len(s)]) + s.encode('utf-16le')


def done(token, status, curcmd=0, count=0):
    return struct.pack('<BHHQ', token, status, curcmd, count)


def result_set(names, rows, token):
    """COLMETADATA (every column nvarchar(max)), ROWs and the closing done token."""
    out = bytearray(b'\x81' + struct.pack('<H', len(names)))
    for n in names:
        out += struct.pack('<IH', 0, 9) + b'\xe7\xff\xff' + COLLATION + bvarchar(n)
    for row in rows:
        out += b'\xd1'
        for v in row:
            if v is None:
                out += b'\xff' * 8
            else:
                s = str(v).encode('utf-16le')
                out += struct.pack('<Q', len(s)) + (struct.pack('<I', len(s)) + s if s else b'') + b'\0\0\0\0'
    return out + done(token, 0x11, 0xC1, len(rows))


def error(e):
    msg = str(e).encode('utf-16le')
    body = struct.pack('<iBBH', getattr(e, 'number', 50000), 1, 16, len(msg) // 2) + msg
    body += bvarchar('sql-server-stub') + bvarchar('') + struct.pack('<i', 1)
    return b'\xaa' + struct.pack('<H', len(body)) + body


class Reader:
    def __init__(self, data, pos=0):
        self.data, self.pos = data, pos

    def take(self, n):
        self.pos += n
        return self.data[self.pos - n:self.pos]

    def u(self, fmt):
        return struct.unpack('<' + fmt, self.take(struct.calcsize(fmt)))[0]

    def bvarchar(self):
        return self.take(self.u('B') * 2).decode('utf-16le')

    def type_info(self):
        t = self.u('B')
        if t in (0x26, 0x68, 0x6D, 0x6F):  # INTN, BITN, FLTN, DATETIMN
            return (t, self.u('B'), 0)
        if t in (0xE7, 0xA7, 0xEF, 0xAF):  # nvarchar, varchar, nchar, char
            size = self.u('H')
            self.take(5)
            return (t, size, 0)
        if t in (0x6A, 0x6C):  # DECIMALN, NUMERICN
            size, _, scale = self.take(3)
            return (t, size, scale)
        raise SqlError(8016, 'The stand-in does not take parameters of TDS type 0x%02X.' % t)

    def value(self, ti):
        t, size, scale = ti
        if t in (0xE7, 0xA7, 0xEF, 0xAF):
            if size == 0xFFFF:  # PLP
                if self.u('Q') == 0xFFFFFFFFFFFFFFFF:
                    return None
                raw = b''
                while True:
                    n = self.u('I')
                    if not n:
                        break
                    raw += self.take(n)
            else:
                n = self.u('H')
                if n == 0xFFFF:
                    return None
                raw = self.take(n)
            return raw.decode('utf-16le' if t in (0xE7, 0xEF) else 'cp1252')
        raw = self.take(self.u('B'))
        if not raw:
            return None
        if t in (0x26, 0x68):
            return int.from_bytes(raw, 'little', signed=True)
        if t == 0x6D:
            return struct.unpack('<f' if len(raw) == 4 else '<d', raw)[0]
        if t == 0x6F:
            days, ticks = struct.unpack('<iI', raw)
            return datetime.datetime(1900, 1, 1) + datetime.timedelta(days=days, milliseconds=ticks * 10 / 3)
        n = int.from_bytes(raw[1:], 'little') / 10 ** scale
        return n if raw[0] else -n


class Session(socketserver.BaseRequestHandler):
    def setup(self):
        self.db = sqlite3.connect(DB, uri=True, isolation_level=None)
        self.last_id = None
        self.bulk = None
        self.tran = 0
        self.db.create_function('getdate', 0, lambda: fmt_date(datetime.datetime.now()))
        self.db.create_function('SCOPE_IDENTITY', 0, lambda: self.last_id)
        self.db.create_function('CONCAT', -1, lambda *a: ''.join(str(x) for x in a if x is not None))
        self.db.create_function('GenerateXml', 3, self.generate_xml)

    def generate_xml(self, table, alias, order):
        cur = self.db.execute('SELECT * FROM %s %s' % (table, alias) + (' ORDER BY ' + order if order else ''))
        names = [d[0] for d in cur.description]
        return ''.join('<%s%s/>' % (alias, ''.join(' %s=%s' % (n, quoteattr(str(v))) for n, v in zip(names, r) if v is not None))
                       for r in cur)

    def recv(self, n):
        buf = b''
        while len(buf) < n:
            chunk = self.request.recv(n - len(buf))
            if not chunk:
                raise EOFError
            buf += chunk
        return buf

    def read_message(self):
        data, first = b'', None
        while True:
            kind, status, length = struct.unpack('>BBH', self.recv(4))
            self.recv(4)
            data += self.recv(length - 8)
            first = first or (kind, status)
            if status & 1:
                return first[0], first[1], data

    def send(self, data):
        chunks = [data[i:i + 4088] for i in range(0, len(data), 4088)] or [b'']
        for i, c in enumerate(chunks):
            last = i == len(chunks) - 1
            self.request.sendall(struct.pack('>BBHHBB', 4, int(last), len(c) + 8, 0, (i + 1) % 256, 0) + c)

    def handle(self):
        try:
            while True:
                kind, status, data = self.read_message()
                with LOCK:
                    if status & 0x08 and self.db.in_transaction:  # connection reset from the pool
                        self.db.execute('ROLLBACK')
                    reply = self.dispatch(kind, data)
                self.send(reply)
        except (EOFError, ConnectionError):
            pass

    def dispatch(self, kind, data):
        if kind == 0x12:  # PRELOGIN: version, encryption not supported
            return struct.pack('>BHHBHHB', 0, 11, 6, 1, 17, 1, 0xFF) + bytes([15, 0, 7, 0xD0, 0, 0, 2])
        if kind == 0x10:  # LOGIN7
            ack = b'\x01\x74\x00\x00\x04' + bvarchar('Microsoft SQL Server') + bytes([15, 0, 7, 0xD0])
            return (b'\xad' + struct.pack('<H', len(ack)) + ack + b'\xe3\x08\x00\x07\x05' + COLLATION + b'\x00'
                    + done(DONE, 0))
        if kind == 0x06:  # ATTENTION
            return done(DONE, 0x20)
        if kind == 0x07:  # bulk load rows
            return self.bulk_load(Reader(data))
        r = Reader(data, struct.unpack('<I', data[:4])[0])  # after ALL_HEADERS
        out = bytearray()
        try:
            if kind == 0x01:
                self.batch(r.take(len(data)).decode('utf-16le'), out)
                return out + done(DONE, 0)
            if kind == 0x03:
                return self.rpc(r, out)
            if kind == 0x0E:
                return self.transaction(r)
            raise SqlError(50000, 'The stand-in does not take TDS messages of type %d.' % kind)
        except Exception as e:  # SqlError, SQLite's errors, and what the stand-in can't read
            return out + error(e) + done(DONEPROC if kind == 0x03 else DONE, 0x02)

    def transaction(self, r):
        request = r.u('H')
        if request == 5:
            self.db.execute('BEGIN')
            self.tran += 1
            return b'\xe3\x0b\x00\x08\x08' + struct.pack('<Q', self.tran) + b'\x00' + done(DONE, 0)
        self.db.execute('COMMIT' if request == 7 else 'ROLLBACK')
        return b'\xe3\x0b\x00' + bytes([9 if request == 7 else 10]) + b'\x00\x08' + struct.pack('<Q', self.tran) + done(DONE, 0)

    def execute(self, sql, names, out, token):
        """Runs one statement with the variables in names; appends its result to out."""
        m = re.match(r'DECLARE\s+@(\w+)', sql, re.I)
        if m:
            names[m.group(1)] = None
            return
        m = re.match(r'SET\s+@(\w+)\s*=(.*)', sql, re.I | re.S)
        if m:
            names[m.group(1)] = self.db.execute('SELECT ' + m.group(2), names).fetchone()[0]
            return
        cur = self.db.execute(sql, names)
        self.last_id = cur.lastrowid or self.last_id
        if cur.description:
            out += result_set([d[0] for d in cur.description], cur.fetchall(), token)
        elif cur.rowcount >= 0:
            out += done(token, 0x11, CURCMD.get(sql.split()[0].upper(), 0xC3), cur.rowcount)

    def batch(self, sql, out):
        m = re.search(r'SET FMTONLY ON select \* from (\S+) SET FMTONLY OFF', sql, re.I)
        if m:  # SqlBulkCopy asks for the destination's columns
            cols = self.columns(m.group(1))
            out += result_set(['trancount'], [[int(self.db.in_transaction)]], DONE)
            out += result_set([c for c, _ in cols], [], DONE)
            out += result_set(['colid', 'name', 'tds_collation', 'collation_name'], [[i + 1, c, None, None] for i, (c, _) in enumerate(cols)], DONE)
            return
        m = re.match(r'\s*insert bulk (\S+) \((.*)\)', sql, re.I | re.S)
        if m:  # the columns that the rows to come fill, in order
            types = dict(self.columns(m.group(1)))
            self.bulk = m.group(1), [(c, types[c]) for c in re.findall(r'\[(\w+)\] ', m.group(2))]
            return
        for statement in split_sql(sql):
            self.execute(statement, {}, out, DONE)

    def columns(self, table):
        cols = [(c[1], c[2]) for c in self.db.execute('PRAGMA table_info(%s)' % table.split('.')[-1])]
        if not cols:
            raise SqlError(208, "Invalid object name '%s'." % table)
        return cols

    def bulk_load(self, r):
        table, cols = self.bulk
        r.take(1)  # COLMETADATA
        types = []
        for _ in range(r.u('H')):
            r.take(6)
            types.append(r.type_info())
            r.bvarchar()
        rows = []
        while r.take(1) == b'\xd1':
            rows.append([convert(r.value(ti), c[1]) for ti, c in zip(types, cols)])
        try:
            self.db.executemany('INSERT INTO %s (%s) VALUES (%s)' % (table, ', '.join(c for c, _ in cols),
                                ', '.join('?' * len(cols))), rows)
        except (SqlError, sqlite3.Error) as e:
            return error(e) + done(DONE, 0x02)
        return done(DONE, 0x10, 0xC3, len(rows))

    def rpc(self, r, out):
        n = r.u('H')
        name = {10: 'sp_executesql'}.get(r.u('H'), '') if n == 0xFFFF else r.take(n * 2).decode('utf-16le')
        r.u('H')  # option flags
        args = []
        while r.pos < len(r.data):
            pname, status, ti = r.bvarchar(), r.u('B'), r.type_info()
            args.append((pname, r.value(ti), status, ti))
        if name.lower() == 'sp_executesql':
            for statement in split_sql(args[0][1]):
                self.execute(statement, {a[0][1:]: convert(a[1], '') for a in args[2:]}, out, DONEINPROC)
            return out + done(DONEPROC, 0)
        proc = PROCS.get(name.split('.')[-1].strip('[]').lower())
        if not proc:
            raise SqlError(2812, "Could not find stored procedure '%s'." % name)
        pname, params, body = proc
        declared = {p.lower(): (p, t) for p, t, _, _ in params}
        names = {p: convert(d, t) for p, t, d, _ in params}
        outputs = []
        for i, (a, value, status, ti) in enumerate(args):
            if a[1:].lower() not in declared:
                raise SqlError(8145, '%s is not a parameter for procedure %s.' % (a, pname))
            p, t = declared[a[1:].lower()]
            if not status & 0x02:  # 0x02: the caller leaves it to the default
                names[p] = convert(value, t)
            if status & 0x01:
                outputs.append((i, a, p, ti))
        for statement in body:
            self.execute(statement, names, out, DONEINPROC)
        for i, a, p, ti in outputs:
            v = names[p]
            out += b'\xac' + struct.pack('<H', i) + bvarchar(a) + b'\x01' + struct.pack('<IH', 0, 9)
            if ti[0] == 0x26:
                out += bytes([0x26, ti[1]]) + (b'\0' if v is None else bytes([ti[1]]) + int(v).to_bytes(ti[1], 'little', signed=True))
            else:
                s = None if v is None else str(v).encode('utf-16le')
                out += b'\xe7\x40\x1f' + COLLATION + (b'\xff\xff' if s is None else struct.pack('<H', len(s)) + s)
        return out + done(DONEPROC, 0)


if __name__ == '__main__':
    keeper = sqlite3.connect(DB, uri=True, isolation_level=None)  # keeps the in-memory database alive
    load_schema(keeper, os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..', 'db', 'schema.sql'))
    socketserver.ThreadingTCPServer.daemon_threads = socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[1])), Session)
    print('listening on 127.0.0.1:%d' % server.server_address[1], flush=True)
    server.serve_forever()
