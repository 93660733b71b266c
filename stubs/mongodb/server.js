'use strict';
// Stand-in for an outside MongoDB server, for tests and local runs where no MongoDB server can be had.
// A small in-memory server on 127.0.0.1 that speaks the MongoDB wire protocol (see protocol.js) and
// answers the commands a MongoDB driver sends for CRUD, aggregation, cursors, indexes and GridFS.
// Query matching, update operators and aggregation pipelines are done by the `mingo` package;
// every reply is computed from the data stored in memory (nothing is written to disk).
//
// Start: node server.js [port]      (or MONGODB_PORT=...; default 27017)
// Prints "listening 127.0.0.1:PORT" once it accepts connections. MONGODB_STUB_VERBOSE=1 logs commands.

const net = require('net');
const mingo = require('mingo');
const { ObjectId, Long, UUID, EJSON } = require('bson');
const proto = require('./protocol');

const HOST = '127.0.0.1';
const PORT = Number(process.argv[2] || process.env.MONGODB_PORT || 27017);
const VERBOSE = process.env.MONGODB_STUB_VERBOSE === '1';

const SERVER_VERSION = [6, 0, 0, 0];
const MAX_WIRE_VERSION = 17;
const MAX_BSON_SIZE = 16 * 1024 * 1024;
const MAX_MESSAGE_SIZE = 48000000;
const MAX_WRITE_BATCH = 100000;
const BATCH_BYTES = 12 * 1024 * 1024; // keeps every reply under the BSON document limit
const ID_INDEX = { v: 2, key: { _id: 1 }, name: '_id_' };

// ---------------------------------------------------------------------------------------------
// Errors and small helpers

class CommandError extends Error {
  constructor(code, codeName, message) {
    super(message);
    this.code = code;
    this.codeName = codeName;
  }
}

const fail = (code, codeName, message) => { throw new CommandError(code, codeName, message); };

function isPlainObject(v) {
  if (v === null || typeof v !== 'object' || Array.isArray(v)) return false;
  const p = Object.getPrototypeOf(v);
  return p === Object.prototype || p === null;
}

// A canonical text key for a BSON value, used for _id lookups, unique indexes and distinct.
const valueKey = (v) => EJSON.stringify({ v: v === undefined ? null : v }, { relaxed: false });

// Deep copy through BSON, which keeps every BSON type as it is.
function clone(v) {
  if (v === undefined) return undefined;
  return proto.deserializeValue(proto.serialize({ v }));
}

function setPath(obj, path, value) {
  const parts = path.split('.');
  let cur = obj;
  for (let i = 0; i < parts.length - 1; i++) {
    if (!isPlainObject(cur[parts[i]]) && !Array.isArray(cur[parts[i]])) cur[parts[i]] = {};
    cur = cur[parts[i]];
  }
  cur[parts[parts.length - 1]] = value;
}

// All values found at a dotted path, descending through arrays as MongoDB does.
function valuesAt(value, parts) {
  if (parts.length === 0) return value === undefined ? [] : [value];
  if (Array.isArray(value)) {
    if (/^\d+$/.test(parts[0])) return valuesAt(value[Number(parts[0])], parts.slice(1));
    return value.flatMap((el) => valuesAt(el, parts));
  }
  if (value === null || typeof value !== 'object') return [];
  return valuesAt(value[parts[0]], parts.slice(1));
}

const firstValueAt = (doc, path) => {
  const vs = valuesAt(doc, path.split('.'));
  return vs.length ? vs[0] : null;
};

const isOperatorDoc = (u) => isPlainObject(u) && Object.keys(u).length > 0 && Object.keys(u).every((k) => k.startsWith('$'));

const mingoOptions = (db, extra = {}) => ({
  idKey: '_id',
  useStrictMode: true,
  collectionResolver: (name) => (db.get(name) ? db.get(name).docs : []),
  ...extra,
});

const toNumber = (v) => (v instanceof Long ? v.toNumber() : Number(v || 0));

// ---------------------------------------------------------------------------------------------
// Storage: databases -> collections -> documents

class Collection {
  constructor(dbName, name, options = {}) {
    this.dbName = dbName;
    this.name = name;
    this.options = options;
    this.uuid = new UUID();
    this.docs = [];
    this.ids = new Map(); // valueKey(_id) -> document
    this.indexes = [{ ...ID_INDEX }];
  }

  get ns() { return `${this.dbName}.${this.name}`; }

  // Throws a duplicate-key error when doc collides with another document on a unique index.
  checkUnique(doc, self) {
    const existing = this.ids.get(valueKey(doc._id));
    if (existing && existing !== self) {
      fail(11000, 'DuplicateKey', `E11000 duplicate key error collection: ${this.ns} index: _id_ dup key: { _id: ${EJSON.stringify(doc._id)} }`);
    }
    for (const index of this.indexes) {
      if (!index.unique || index.name === '_id_') continue;
      const fields = Object.keys(index.key);
      const keyOf = (d) => {
        if (index.sparse && fields.every((f) => valuesAt(d, f.split('.')).length === 0)) return null;
        if (index.partialFilterExpression && !new mingo.Query(index.partialFilterExpression).test(d)) return null;
        return valueKey(fields.map((f) => firstValueAt(d, f)));
      };
      const key = keyOf(doc);
      if (key === null) continue;
      if (this.docs.some((d) => d !== self && keyOf(d) === key)) {
        fail(11000, 'DuplicateKey', `E11000 duplicate key error collection: ${this.ns} index: ${index.name} dup key: ${key}`);
      }
    }
  }

  insert(doc) {
    if (doc._id === undefined) doc = { _id: new ObjectId(), ...doc };
    this.checkUnique(doc, null);
    this.docs.push(doc);
    this.ids.set(valueKey(doc._id), doc);
    return doc;
  }

  replace(oldDoc, newDoc) {
    if (valueKey(oldDoc._id) !== valueKey(newDoc._id)) {
      fail(66, 'ImmutableField', "Performing an update on the path '_id' would modify the immutable field '_id'");
    }
    this.checkUnique(newDoc, oldDoc);
    this.docs[this.docs.indexOf(oldDoc)] = newDoc;
    this.ids.set(valueKey(newDoc._id), newDoc);
  }

  remove(doc) {
    this.docs.splice(this.docs.indexOf(doc), 1);
    this.ids.delete(valueKey(doc._id));
  }
}

const databases = new Map(); // name -> Map(collectionName -> Collection)

function getDb(name, create = true) {
  let db = databases.get(name);
  if (!db && create) databases.set(name, (db = new Map()));
  return db || new Map();
}

function getCollection(dbName, name, create) {
  if (typeof name !== 'string' || name === '') fail(73, 'InvalidNamespace', `Invalid collection name: ${name}`);
  const db = getDb(dbName, create);
  let coll = db.get(name);
  if (!coll && create) db.set(name, (coll = new Collection(dbName, name)));
  return coll || null;
}

// ---------------------------------------------------------------------------------------------
// Queries and updates

function findDocs(db, coll, filter, { sort, skip, limit, projection } = {}) {
  if (!coll) return [];
  let cursor = mingo.find(coll.docs, filter || {}, projection && Object.keys(projection).length ? projection : undefined, mingoOptions(db));
  const sortSpec = sort ? Object.fromEntries(Object.entries(sort).filter(([k]) => k !== '$natural')) : null;
  if (sortSpec && Object.keys(sortSpec).length) cursor = cursor.sort(sortSpec);
  if (skip) cursor = cursor.skip(toNumber(skip));
  if (limit) cursor = cursor.limit(Math.abs(toNumber(limit)));
  return cursor.all();
}

// The stored documents (not projected) matching filter, in sort order, at most `limit` (0 = all).
const matchDocs = (db, coll, filter, sort, limit) => findDocs(db, coll, filter, { sort, limit });

const project = (db, doc, fields) => (doc && fields && Object.keys(fields).length
  ? mingo.find([doc], {}, fields, mingoOptions(db)).all()[0] : doc);

// Returns the new version of `doc` under update `u` (operators, replacement or pipeline).
function updatedDocument(db, doc, u, query, arrayFilters, inserting) {
  if (Array.isArray(u)) {
    const out = mingo.aggregate([clone(doc)], u, mingoOptions(db))[0];
    if (!inserting || doc._id !== undefined) return { _id: doc._id, ...out };
    return out;
  }
  if (isOperatorDoc(u)) {
    const modifier = clone(u);
    const onInsert = modifier.$setOnInsert;
    delete modifier.$setOnInsert;
    if (inserting && onInsert) modifier.$set = { ...(modifier.$set || {}), ...onInsert };
    const next = clone(doc);
    if (Object.keys(modifier).length) {
      mingo.update(next, modifier, arrayFilters, inserting ? undefined : query, { cloneMode: 'none', queryOptions: mingoOptions(db) });
    }
    return next;
  }
  if (!isPlainObject(u)) fail(9, 'FailedToParse', 'update must be an object or a pipeline');
  for (const k of Object.keys(u)) if (k.startsWith('$')) fail(9, 'FailedToParse', `Unknown modifier: ${k}`);
  const replacement = clone(u);
  delete replacement._id;
  const id = u._id !== undefined ? u._id : doc._id;
  return id === undefined ? replacement : { _id: id, ...replacement };
}

// The document an upsert starts from: the equality conditions of the query.
function seedFromQuery(q, seed = {}) {
  for (const [k, v] of Object.entries(q || {})) {
    if (k === '$and' && Array.isArray(v)) v.forEach((sub) => seedFromQuery(sub, seed));
    else if (k.startsWith('$')) continue;
    else if (isOperatorDoc(v)) { if ('$eq' in v) setPath(seed, k, clone(v.$eq)); }
    else setPath(seed, k, clone(v));
  }
  return seed;
}

function upsert(db, coll, q, u, arrayFilters) {
  const fromQuery = seedFromQuery(q);
  const replacing = !isOperatorDoc(u) && !Array.isArray(u);
  const seed = replacing ? (fromQuery._id !== undefined ? { _id: fromQuery._id } : {}) : fromQuery;
  return coll.insert(updatedDocument(db, seed, u, q, arrayFilters, true));
}

// Applies one update statement; returns { n, nModified, upserted, before, after }.
function applyUpdate(db, coll, { q, u, upsert: doUpsert, multi, arrayFilters, sort }) {
  const targets = coll ? matchDocs(db, coll, q, sort, multi ? 0 : 1) : [];
  if (targets.length === 0) {
    if (!doUpsert) return { n: 0, nModified: 0 };
    const after = upsert(db, coll, q, u, arrayFilters);
    return { n: 1, nModified: 0, upserted: after._id, before: null, after };
  }
  let nModified = 0;
  let before = null;
  let after = null;
  for (const doc of targets) {
    const next = updatedDocument(db, doc, u, q, arrayFilters, false);
    const changed = valueKey(next) !== valueKey(doc);
    if (changed) {
      coll.replace(doc, next);
      nModified++;
    }
    if (!before) {
      before = doc;
      after = changed ? next : doc;
    }
  }
  return { n: targets.length, nModified, before, after };
}

// ---------------------------------------------------------------------------------------------
// Cursors

const cursors = new Map(); // id -> { ns, docs }
let nextCursorId = 1;

function takeBatch(docs, batchSize) {
  const max = batchSize > 0 ? batchSize : Infinity;
  const batch = [];
  let bytes = 0;
  for (const doc of docs) {
    if (batch.length >= max) break;
    const size = proto.sizeOf(doc);
    if (batch.length && bytes + size > BATCH_BYTES) break;
    batch.push(doc);
    bytes += size;
  }
  return batch;
}

function cursorReply(ns, docs, batchSize, singleBatch) {
  const first = takeBatch(docs, toNumber(batchSize));
  let id = 0;
  if (first.length < docs.length && !singleBatch) {
    id = nextCursorId++;
    cursors.set(id, { ns, docs: docs.slice(first.length) });
  }
  return { cursor: { firstBatch: first, id: Long.fromNumber(id), ns }, ok: 1 };
}

// ---------------------------------------------------------------------------------------------
// Commands

let connectionCounter = 0;

function helloReply(name, conn) {
  return {
    helloOk: true,
    [name === 'hello' ? 'isWritablePrimary' : 'ismaster']: true,
    maxBsonObjectSize: MAX_BSON_SIZE,
    maxMessageSizeBytes: MAX_MESSAGE_SIZE,
    maxWriteBatchSize: MAX_WRITE_BATCH,
    localTime: new Date(),
    logicalSessionTimeoutMinutes: 30,
    connectionId: conn.id,
    minWireVersion: 0,
    maxWireVersion: MAX_WIRE_VERSION,
    readOnly: false,
    ok: 1,
  };
}

const parameters = {
  featureCompatibilityVersion: { version: `${SERVER_VERSION[0]}.${SERVER_VERSION[1]}` },
  authenticationMechanisms: [],
};

function writeError(index, e) {
  return { index, code: e.code || 2, codeName: e.codeName || 'BadValue', errmsg: e.message };
}

function dbSize(db) {
  let size = 0;
  for (const coll of db.values()) for (const d of coll.docs) size += proto.sizeOf(d);
  return size;
}

const commands = {
  hello: (dbName, cmd, conn) => helloReply('hello', conn),
  isMaster: (dbName, cmd, conn) => helloReply('isMaster', conn),
  ismaster: (dbName, cmd, conn) => helloReply('isMaster', conn),
  ping: () => ({ ok: 1 }),
  buildInfo: () => ({
    version: SERVER_VERSION.slice(0, 3).join('.'), versionArray: SERVER_VERSION, gitVersion: 'none',
    bits: 64, debug: false, maxBsonObjectSize: MAX_BSON_SIZE, storageEngines: ['memory'], modules: [], ok: 1,
  }),
  getParameter: (dbName, cmd) => {
    const all = cmd.getParameter === '*' || (isPlainObject(cmd.getParameter) && cmd.getParameter.allParameters);
    const reply = {};
    for (const [k, v] of Object.entries(parameters)) if (all || k in cmd) reply[k] = v;
    if (!Object.keys(reply).length) fail(72, 'InvalidOptions', 'no option found to get');
    return { ...reply, ok: 1 };
  },
  endSessions: () => ({ ok: 1 }),
  serverStatus: () => ({ host: `${HOST}:${PORT}`, version: SERVER_VERSION.slice(0, 3).join('.'), process: 'node', uptime: Math.floor(process.uptime()), localTime: new Date(), connections: { current: openConnections.size, totalCreated: connectionCounter }, ok: 1 }),

  find: (dbName, cmd) => {
    const db = getDb(dbName, false);
    const coll = getCollection(dbName, cmd.find, false);
    const docs = findDocs(db, coll, cmd.filter, { sort: cmd.sort, skip: cmd.skip, limit: cmd.limit, projection: cmd.projection });
    return cursorReply(`${dbName}.${cmd.find}`, docs, cmd.batchSize, cmd.singleBatch || toNumber(cmd.limit) < 0);
  },

  getMore: (dbName, cmd) => {
    const id = toNumber(cmd.getMore);
    const cursor = cursors.get(id);
    if (!cursor) fail(43, 'CursorNotFound', `cursor id ${id} not found`);
    const batch = takeBatch(cursor.docs, toNumber(cmd.batchSize));
    cursor.docs = cursor.docs.slice(batch.length);
    if (!cursor.docs.length) cursors.delete(id);
    return { cursor: { nextBatch: batch, id: Long.fromNumber(cursor.docs.length ? id : 0), ns: cursor.ns }, ok: 1 };
  },

  killCursors: (dbName, cmd) => {
    const killed = [];
    const notFound = [];
    for (const c of cmd.cursors || []) {
      const id = toNumber(c);
      (cursors.delete(id) ? killed : notFound).push(Long.fromNumber(id));
    }
    return { cursorsKilled: killed, cursorsNotFound: notFound, cursorsAlive: [], cursorsUnknown: [], ok: 1 };
  },

  insert: (dbName, cmd) => {
    const coll = getCollection(dbName, cmd.insert, true);
    const ordered = cmd.ordered !== false;
    const writeErrors = [];
    let n = 0;
    (cmd.documents || []).forEach((doc, i) => {
      if (ordered && writeErrors.length) return;
      try { coll.insert(doc); n++; } catch (e) { writeErrors.push(writeError(i, e)); }
    });
    return { n, ...(writeErrors.length ? { writeErrors } : {}), ok: 1 };
  },

  update: (dbName, cmd) => {
    const db = getDb(dbName, false);
    const ordered = cmd.ordered !== false;
    const writeErrors = [];
    const upserted = [];
    let n = 0;
    let nModified = 0;
    (cmd.updates || []).forEach((stmt, i) => {
      if (ordered && writeErrors.length) return;
      try {
        const coll = getCollection(dbName, cmd.update, !!stmt.upsert);
        const r = applyUpdate(db, coll, stmt);
        n += r.n;
        nModified += r.nModified;
        if (r.upserted !== undefined) upserted.push({ index: i, _id: r.upserted });
      } catch (e) { writeErrors.push(writeError(i, e)); }
    });
    return { n, nModified, ...(upserted.length ? { upserted } : {}), ...(writeErrors.length ? { writeErrors } : {}), ok: 1 };
  },

  delete: (dbName, cmd) => {
    const db = getDb(dbName, false);
    const coll = getCollection(dbName, cmd.delete, false);
    let n = 0;
    for (const stmt of cmd.deletes || []) {
      if (!coll) break;
      const targets = matchDocs(db, coll, stmt.q, null, toNumber(stmt.limit) ? 1 : 0);
      for (const doc of targets) coll.remove(doc);
      n += targets.length;
    }
    return { n, ok: 1 };
  },

  findAndModify: (dbName, cmd) => {
    const db = getDb(dbName, false);
    const collName = cmd.findAndModify || cmd.findandmodify;
    const coll = getCollection(dbName, collName, !!cmd.upsert);
    if (cmd.remove) {
      const doc = coll ? matchDocs(db, coll, cmd.query, cmd.sort, 1)[0] : undefined;
      if (doc) coll.remove(doc);
      return { lastErrorObject: { n: doc ? 1 : 0 }, value: doc ? project(db, doc, cmd.fields) : null, ok: 1 };
    }
    if (cmd.update === undefined) fail(9, 'FailedToParse', 'Either an update or remove=true must be specified');
    const r = applyUpdate(db, coll, { q: cmd.query, u: cmd.update, upsert: cmd.upsert, multi: false, arrayFilters: cmd.arrayFilters, sort: cmd.sort });
    const lastErrorObject = { n: r.n, updatedExisting: r.n > 0 && r.upserted === undefined };
    if (r.upserted !== undefined) lastErrorObject.upserted = r.upserted;
    const value = cmd.new ? r.after : r.before;
    return { lastErrorObject, value: value ? project(db, value, cmd.fields) : null, ok: 1 };
  },

  aggregate: (dbName, cmd) => {
    const db = getDb(dbName, false);
    const pipeline = Array.isArray(cmd.pipeline) ? cmd.pipeline.slice() : fail(9, 'FailedToParse', 'pipeline must be an array');
    const collName = typeof cmd.aggregate === 'string' ? cmd.aggregate : null;
    const coll = collName ? getCollection(dbName, collName, false) : null;
    let input = coll ? coll.docs : [];
    // A leading $match only selects, so it runs on the stored documents before they are copied.
    if (pipeline.length && pipeline[0].$match) {
      const query = new mingo.Query(pipeline.shift().$match, mingoOptions(db));
      input = input.filter((d) => query.test(d));
    }
    const last = pipeline[pipeline.length - 1];
    const out = last && last.$out !== undefined ? pipeline.pop().$out : undefined;
    if (last && last.$merge !== undefined) fail(40324, 'UnsupportedStage', '$merge is not supported by this server');
    const result = mingo.aggregate(input, pipeline, mingoOptions(db, {
      processingMode: mingo.ProcessingMode.CLONE_INPUT,
      variables: cmd.let,
    }));
    if (out !== undefined) {
      const target = typeof out === 'string' ? { db: dbName, coll: out } : out;
      const tdb = getDb(target.db);
      tdb.delete(target.coll);
      const tcoll = getCollection(target.db, target.coll, true);
      for (const d of result) tcoll.insert(clone(d));
      return cursorReply(`${dbName}.${collName}`, [], 0, true);
    }
    const batchSize = cmd.cursor && cmd.cursor.batchSize;
    return cursorReply(`${dbName}.${collName || '$cmd.aggregate'}`, result, batchSize, false);
  },

  count: (dbName, cmd) => {
    const db = getDb(dbName, false);
    const coll = getCollection(dbName, cmd.count, false);
    const n = findDocs(db, coll, cmd.query, { skip: cmd.skip, limit: cmd.limit }).length;
    return { n, ok: 1 };
  },

  distinct: (dbName, cmd) => {
    const db = getDb(dbName, false);
    const coll = getCollection(dbName, cmd.distinct, false);
    if (typeof cmd.key !== 'string') fail(14, 'TypeMismatch', "'key' must be a string");
    const seen = new Map();
    for (const doc of findDocs(db, coll, cmd.query)) {
      for (const v of valuesAt(doc, cmd.key.split('.'))) {
        for (const item of Array.isArray(v) ? v : [v]) {
          const key = valueKey(item);
          if (!seen.has(key)) seen.set(key, item);
        }
      }
    }
    return { values: [...seen.values()], ok: 1 };
  },

  listCollections: (dbName, cmd) => {
    const db = getDb(dbName, false);
    let entries = [...db.values()].map((c) => (cmd.nameOnly
      ? { name: c.name, type: 'collection' }
      : { name: c.name, type: 'collection', options: c.options, info: { readOnly: false, uuid: c.uuid }, idIndex: { ...ID_INDEX } }));
    if (cmd.filter && Object.keys(cmd.filter).length) entries = mingo.find(entries, cmd.filter).all();
    return cursorReply(`${dbName}.$cmd.listCollections`, entries, cmd.cursor && cmd.cursor.batchSize, false);
  },

  listDatabases: (dbName, cmd) => {
    let entries = [...databases.entries()].filter(([, db]) => db.size > 0).map(([name, db]) => {
      const size = dbSize(db);
      return cmd.nameOnly ? { name } : { name, sizeOnDisk: size, empty: db.size === 0 };
    });
    if (cmd.filter && Object.keys(cmd.filter).length) entries = mingo.find(entries, cmd.filter).all();
    const reply = { databases: entries, ok: 1 };
    if (!cmd.nameOnly) reply.totalSize = entries.reduce((n, e) => n + e.sizeOnDisk, 0);
    return reply;
  },

  create: (dbName, cmd) => {
    const db = getDb(dbName);
    if (db.has(cmd.create)) fail(48, 'NamespaceExists', `Collection ${dbName}.${cmd.create} already exists.`);
    const options = {};
    for (const [k, v] of Object.entries(cmd)) {
      if (!['create', '$db', 'lsid', 'writeConcern', '$clusterTime', '$readPreference', 'txnNumber'].includes(k)) options[k] = v;
    }
    db.set(cmd.create, new Collection(dbName, cmd.create, options));
    return { ok: 1 };
  },

  drop: (dbName, cmd) => {
    const db = getDb(dbName, false);
    const coll = db.get(cmd.drop);
    if (!coll) fail(26, 'NamespaceNotFound', 'ns not found');
    db.delete(cmd.drop);
    return { nIndexesWas: coll.indexes.length, ns: coll.ns, ok: 1 };
  },

  dropDatabase: (dbName) => {
    databases.delete(dbName);
    return { dropped: dbName, ok: 1 };
  },

  renameCollection: (dbName, cmd) => {
    const split = (ns) => { const i = String(ns).indexOf('.'); return [ns.slice(0, i), ns.slice(i + 1)]; };
    const [fromDb, fromName] = split(cmd.renameCollection);
    const [toDb, toName] = split(cmd.to);
    const coll = getCollection(fromDb, fromName, false);
    if (!coll) fail(26, 'NamespaceNotFound', 'source namespace does not exist');
    const target = getDb(toDb);
    if (target.has(toName) && !cmd.dropTarget) fail(48, 'NamespaceExists', 'target namespace exists');
    getDb(fromDb).delete(fromName);
    coll.dbName = toDb;
    coll.name = toName;
    target.set(toName, coll);
    return { ok: 1 };
  },

  createIndexes: (dbName, cmd) => {
    const existed = !!getCollection(dbName, cmd.createIndexes, false);
    const coll = getCollection(dbName, cmd.createIndexes, true);
    const before = coll.indexes.length;
    for (const spec of cmd.indexes || []) {
      if (!isPlainObject(spec.key)) fail(9, 'FailedToParse', 'index specification must have a key');
      const name = spec.name || Object.entries(spec.key).map(([k, v]) => `${k}_${v}`).join('_');
      if (coll.indexes.some((ix) => ix.name === name)) continue;
      const index = { v: 2, ...spec, name };
      const probe = new Collection(dbName, coll.name);
      probe.indexes = [index];
      for (const d of coll.docs) { probe.checkUnique(d, null); probe.docs.push(d); probe.ids.set(valueKey(d._id), d); }
      coll.indexes.push(index);
    }
    return { createdCollectionAutomatically: !existed, numIndexesBefore: before, numIndexesAfter: coll.indexes.length, ok: 1 };
  },

  listIndexes: (dbName, cmd) => {
    const coll = getCollection(dbName, cmd.listIndexes, false);
    if (!coll) fail(26, 'NamespaceNotFound', `ns does not exist: ${dbName}.${cmd.listIndexes}`);
    return cursorReply(`${dbName}.${cmd.listIndexes}`, coll.indexes, cmd.cursor && cmd.cursor.batchSize, false);
  },

  dropIndexes: (dbName, cmd) => {
    const coll = getCollection(dbName, cmd.dropIndexes, false);
    if (!coll) fail(26, 'NamespaceNotFound', 'ns not found');
    const before = coll.indexes.length;
    const which = cmd.index;
    const drops = (ix) => ix.name !== '_id_' && (which === '*'
      || (Array.isArray(which) ? which.includes(ix.name) : typeof which === 'string' ? ix.name === which : valueKey(ix.key) === valueKey(which)));
    if (which !== '*' && !coll.indexes.some(drops)) fail(27, 'IndexNotFound', `index not found with name [${which}]`);
    coll.indexes = coll.indexes.filter((ix) => !drops(ix));
    return { nIndexesWas: before, ok: 1 };
  },

  dbStats: (dbName) => {
    const db = getDb(dbName, false);
    const objects = [...db.values()].reduce((n, c) => n + c.docs.length, 0);
    const size = dbSize(db);
    return { db: dbName, collections: db.size, views: 0, objects, dataSize: size, storageSize: size, indexes: [...db.values()].reduce((n, c) => n + c.indexes.length, 0), ok: 1 };
  },
};
commands.findandmodify = commands.findAndModify;

function runCommand(dbName, cmd, conn) {
  const name = Object.keys(cmd)[0];
  const handler = Object.prototype.hasOwnProperty.call(commands, name) ? commands[name] : null;
  if (VERBOSE) console.log(`${dbName} ${EJSON.stringify(cmd, { relaxed: true })}`);
  if (!handler) return { ok: 0, errmsg: `no such command: '${name}'`, code: 59, codeName: 'CommandNotFound' };
  try {
    return handler(dbName, cmd, conn);
  } catch (e) {
    if (!(e instanceof CommandError) && VERBOSE) console.error(e);
    return { ok: 0, errmsg: e.message, code: e.code || 2, codeName: e.codeName || 'BadValue' };
  }
}

// ---------------------------------------------------------------------------------------------
// Network

const openConnections = new Set();

function handleMessage(socket, conn, buf) {
  const msg = proto.parseMessage(buf);
  if (msg.opCode === proto.OP_MSG) {
    const reply = runCommand(msg.command.$db || 'admin', msg.command, conn);
    if (!msg.moreToCome) socket.write(proto.buildMsgReply(msg.requestId, reply));
  } else if (msg.opCode === proto.OP_QUERY) {
    const reply = msg.collection === '$cmd'
      ? runCommand(msg.db, msg.command, conn)
      : { ok: 0, errmsg: 'legacy OP_QUERY is only served for commands', code: 352, codeName: 'UnsupportedOpQueryCommand' };
    socket.write(proto.buildReply(msg.requestId, [reply]));
  } else {
    throw new Error(`unsupported opCode ${msg.opCode}`);
  }
}

const server = net.createServer((socket) => {
  const conn = { id: ++connectionCounter };
  openConnections.add(socket);
  socket.setNoDelay(true);
  const reader = new proto.MessageReader((buf) => handleMessage(socket, conn, buf));
  socket.on('data', (chunk) => {
    try {
      reader.push(chunk);
    } catch (e) {
      console.error(`connection ${conn.id}: ${e.message}`);
      socket.destroy();
    }
  });
  socket.on('error', () => {});
  socket.on('close', () => openConnections.delete(socket));
});

server.on('error', (e) => {
  console.error(e.message);
  process.exit(1);
});

server.listen(PORT, HOST, () => console.log(`listening ${HOST}:${server.address().port}`));

const stop = () => {
  for (const s of openConnections) s.destroy();
  server.close(() => process.exit(0));
};
process.on('SIGINT', stop);
process.on('SIGTERM', stop);
