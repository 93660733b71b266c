// Stand-in for an SMSEagle gateway (HTTP API /index.php/http_api/send_sms and read_sms), an
// outside device. Listens on 127.0.0.1. send_sms stores each SMS as <n>.json in the folder and
// answers "OK; ID=[n]"; read_sms answers the CSV header line with the SMS stored as received in
// the folder's inbox/ (none unless a test puts some there, one .csv line each).
// Usage: node server.js [port=8180] [folder=./sms]
'use strict';
const http = require('http');
const fs = require('fs');
const path = require('path');
const url = require('url');

const port = parseInt(process.argv[2] || '8180', 10);
const folder = path.resolve(process.argv[3] || path.join(__dirname, 'sms'));
const inbox = path.join(folder, 'inbox');
fs.mkdirSync(inbox, { recursive: true });
let count = fs.readdirSync(folder).filter(f => f.endsWith('.json')).length;
const header = 'UpdatedInDB;ReceivingDateTime;Text;SenderNumber;Coding;UDH;SMSCNumber;Class;TextDecoded;ID;RecipientID;Processed;id_folder;readed';

http.createServer((req, res) => {
  const u = url.parse(req.url, true);
  const q = u.query;
  if (u.pathname === '/index.php/http_api/send_sms') {
    if (!q.login || !q.to || q.message === undefined) { res.end('Invalid parameters'); return; }
    count++;
    fs.writeFileSync(path.join(folder, count + '.json'), JSON.stringify({ id: count, login: q.login, to: q.to, message: q.message, at: new Date().toISOString() }, null, 2));
    console.log('SMS ' + count + ' to ' + q.to);
    res.end('OK; ID=[' + count + ']\n');
  } else if (u.pathname === '/index.php/http_api/read_sms') {
    const lines = fs.readdirSync(inbox).filter(f => f.endsWith('.csv')).sort()
      .map(f => fs.readFileSync(path.join(inbox, f), 'utf8').trim());
    res.end([header].concat(lines).join('\n') + '\n');
  } else {
    res.statusCode = 404; res.end('Not found');
  }
}).listen(port, '127.0.0.1', () => console.log('listening on 127.0.0.1:' + port + ' (SMSEagle stand-in), SMS in ' + folder));
