'use strict';
// Stand-in for an outside MongoDB server (wire protocol part).
// Frames and parses the messages a MongoDB client sends over TCP (OP_MSG, and the legacy
// OP_QUERY used by the first handshake) and builds the replies (OP_MSG, OP_REPLY), as the
// public MongoDB wire protocol documentation describes them. BSON is handled by the `bson` package.

const { BSON } = require('bson');

const OP_REPLY = 1;
const OP_QUERY = 2004;
const OP_COMPRESSED = 2012;
const OP_MSG = 2013;

const MSG_CHECKSUM_PRESENT = 1 << 0;
const MSG_MORE_TO_COME = 1 << 1;

const DESERIALIZE_OPTIONS = { promoteValues: true, promoteLongs: true, promoteBuffers: false };

function readCString(buf, offset) {
  const end = buf.indexOf(0, offset);
  if (end < 0) throw new Error('unterminated cstring');
  return { value: buf.toString('utf8', offset, end), next: end + 1 };
}

function readDocument(buf, offset) {
  const size = buf.readInt32LE(offset);
  const doc = BSON.deserialize(buf.subarray(offset, offset + size), DESERIALIZE_OPTIONS);
  return { doc, next: offset + size };
}

function serialize(doc) {
  const size = sizeOf(doc);
  const out = Buffer.alloc(size);
  BSON.serializeWithBufferAndIndex(doc, out, { ignoreUndefined: true, checkKeys: false, index: 0 });
  return out;
}

const sizeOf = (doc) => BSON.calculateObjectSize(doc, { ignoreUndefined: true });

const deserializeValue = (buf) => BSON.deserialize(buf, DESERIALIZE_OPTIONS).v;

// Parses one complete message. Returns { requestId, opCode, ... } describing the request.
function parseMessage(buf) {
  const header = {
    length: buf.readInt32LE(0),
    requestId: buf.readInt32LE(4),
    responseTo: buf.readInt32LE(8),
    opCode: buf.readInt32LE(12),
  };
  if (header.opCode === OP_MSG) {
    const flags = buf.readUInt32LE(16);
    const end = header.length - ((flags & MSG_CHECKSUM_PRESENT) ? 4 : 0);
    let offset = 20;
    let body = null;
    const sequences = [];
    while (offset < end) {
      const kind = buf.readUInt8(offset);
      offset += 1;
      if (kind === 0) {
        const r = readDocument(buf, offset);
        body = r.doc;
        offset = r.next;
      } else if (kind === 1) {
        const size = buf.readInt32LE(offset);
        const sectionEnd = offset + size;
        const id = readCString(buf, offset + 4);
        let p = id.next;
        const docs = [];
        while (p < sectionEnd) {
          const r = readDocument(buf, p);
          docs.push(r.doc);
          p = r.next;
        }
        sequences.push({ identifier: id.value, docs });
        offset = sectionEnd;
      } else {
        throw new Error(`unknown OP_MSG section kind ${kind}`);
      }
    }
    if (!body) throw new Error('OP_MSG without a body section');
    // Document sequences are the same as an array field of the body.
    for (const s of sequences) body[s.identifier] = (body[s.identifier] || []).concat(s.docs);
    return { ...header, flags, moreToCome: (flags & MSG_MORE_TO_COME) !== 0, command: body };
  }
  if (header.opCode === OP_QUERY) {
    const flags = buf.readInt32LE(16);
    const ns = readCString(buf, 20);
    const skip = buf.readInt32LE(ns.next);
    const limit = buf.readInt32LE(ns.next + 4);
    let query = readDocument(buf, ns.next + 8).doc;
    // Commands may be wrapped as { $query: {...}, $readPreference: ... }.
    if (query.$query && typeof query.$query === 'object') query = query.$query;
    const dot = ns.value.indexOf('.');
    return {
      ...header, flags, ns: ns.value, skip, limit, command: query,
      db: dot < 0 ? ns.value : ns.value.slice(0, dot),
      collection: dot < 0 ? '' : ns.value.slice(dot + 1),
    };
  }
  return { ...header };
}

let nextRequestId = 1;

function header(length, responseTo, opCode) {
  const h = Buffer.alloc(16);
  h.writeInt32LE(length, 0);
  h.writeInt32LE(nextRequestId++ & 0x7fffffff, 4);
  h.writeInt32LE(responseTo, 8);
  h.writeInt32LE(opCode, 12);
  return h;
}

function buildMsgReply(responseTo, doc) {
  const body = serialize(doc);
  const prefix = Buffer.alloc(5); // flagBits (0) + section kind 0
  const h = header(16 + prefix.length + body.length, responseTo, OP_MSG);
  return Buffer.concat([h, prefix, body]);
}

function buildReply(responseTo, docs, cursorId = 0n) {
  const bodies = docs.map(serialize);
  const fields = Buffer.alloc(20);
  fields.writeInt32LE(0, 0); // responseFlags
  fields.writeBigInt64LE(BigInt(cursorId), 4);
  fields.writeInt32LE(0, 12); // startingFrom
  fields.writeInt32LE(docs.length, 16);
  const length = 16 + fields.length + bodies.reduce((n, b) => n + b.length, 0);
  return Buffer.concat([header(length, responseTo, OP_REPLY), fields, ...bodies]);
}

// Splits a byte stream into complete messages and hands each to onMessage(buffer).
class MessageReader {
  constructor(onMessage) {
    this.onMessage = onMessage;
    this.chunks = [];
    this.size = 0;
  }

  push(chunk) {
    this.chunks.push(chunk);
    this.size += chunk.length;
    while (this.size >= 4) {
      if (this.chunks[0].length < 4) this.chunks = [Buffer.concat(this.chunks)];
      const length = this.chunks[0].readInt32LE(0);
      if (length < 16) throw new Error(`bad message length ${length}`);
      if (this.size < length) return; // wait for the rest, without copying what came so far
      const buf = this.chunks.length === 1 ? this.chunks[0] : Buffer.concat(this.chunks);
      const message = buf.subarray(0, length);
      const rest = buf.subarray(length);
      this.chunks = rest.length ? [rest] : [];
      this.size = rest.length;
      this.onMessage(message);
    }
  }
}

module.exports = {
  OP_REPLY, OP_QUERY, OP_MSG, OP_COMPRESSED,
  parseMessage, buildMsgReply, buildReply, MessageReader, serialize, deserializeValue, sizeOf,
};
