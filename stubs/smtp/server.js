// Stand-in for the outside SMTP server the suite sends its mails to (parameters SmtpServer,
// SmtpServerPort). Listens on 127.0.0.1, accepts any sender, recipient and AUTH LOGIN/PLAIN
// account, and stores each mail received as <n>.eml in the mail folder. It relays nothing and
// offers no TLS.
// Usage: node server.js [port=2525] [mail folder=./mails]
'use strict';
const net = require('net');
const fs = require('fs');
const path = require('path');

const port = parseInt(process.argv[2] || '2525', 10);
const folder = path.resolve(process.argv[3] || path.join(__dirname, 'mails'));
fs.mkdirSync(folder, { recursive: true });
let count = fs.readdirSync(folder).filter(f => f.endsWith('.eml')).length;

net.createServer(socket => {
  let buffer = '';
  let inData = false, authStep = null;
  let from = '', to = [], data = [];
  const reply = line => socket.write(line + '\r\n');
  reply('220 localhost SMTP stand-in');

  socket.on('data', chunk => {
    buffer += chunk.toString('latin1');
    let i;
    while ((i = buffer.indexOf('\r\n')) >= 0) {
      const line = buffer.slice(0, i);
      buffer = buffer.slice(i + 2);
      if (inData) {
        if (line === '.') {
          inData = false;
          count++;
          const file = path.join(folder, count + '.eml');
          const envelope = 'X-Envelope-From: ' + from + '\r\nX-Envelope-To: ' + to.join(', ') + '\r\n';
          fs.writeFileSync(file, envelope + data.join('\r\n') + '\r\n', 'latin1');
          console.log('mail stored: ' + file);
          from = ''; to = []; data = [];
          reply('250 OK stored');
        } else {
          data.push(line.startsWith('..') ? line.slice(1) : line);
        }
        continue;
      }
      if (authStep === 'user') { authStep = 'pass'; reply('334 UGFzc3dvcmQ6'); continue; }
      if (authStep === 'pass') { authStep = null; reply('235 Authentication successful'); continue; }
      const verb = line.split(' ')[0].toUpperCase();
      switch (verb) {
        case 'EHLO': reply('250-localhost'); reply('250-AUTH LOGIN PLAIN'); reply('250 8BITMIME'); break;
        case 'HELO': reply('250 localhost'); break;
        case 'AUTH': {
          const parts = line.split(' ');
          const method = (parts[1] || '').toUpperCase();
          if (method === 'PLAIN') {
            if (parts[2]) reply('235 Authentication successful'); else { authStep = 'pass'; reply('334 '); }
          } else if (method === 'LOGIN') {
            if (parts[2]) { authStep = 'pass'; reply('334 UGFzc3dvcmQ6'); } else { authStep = 'user'; reply('334 VXNlcm5hbWU6'); }
          } else reply('504 Unrecognized authentication type');
          break;
        }
        case 'MAIL': from = line.slice(line.indexOf(':') + 1).trim(); reply('250 OK'); break;
        case 'RCPT': to.push(line.slice(line.indexOf(':') + 1).trim()); reply('250 OK'); break;
        case 'DATA': inData = true; reply('354 End data with <CR><LF>.<CR><LF>'); break;
        case 'RSET': from = ''; to = []; data = []; reply('250 OK'); break;
        case 'NOOP': reply('250 OK'); break;
        case 'QUIT': reply('221 Bye'); socket.end(); break;
        default: reply('502 Command not implemented');
      }
    }
  });
  socket.on('error', () => {});
}).listen(port, '127.0.0.1', () => console.log('listening on 127.0.0.1:' + port + ' (SMTP stand-in), mails in ' + folder));
