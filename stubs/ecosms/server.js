// Stand-in for the EcoSMS gateway, an outside SOAP service (operation smsSend of the client
// FenlaRo/src/ecoSms.cs, namespace urn:ecoSms). Listens on 127.0.0.1 at /ecoSms, stores each
// SMS as <n>.json in the folder and answers status "W0" (accepted) for each mobile number.
// Usage: node server.js [port=8181] [folder=./sms]
'use strict';
const http = require('http');
const fs = require('fs');
const path = require('path');

const port = parseInt(process.argv[2] || '8181', 10);
const folder = path.resolve(process.argv[3] || path.join(__dirname, 'sms'));
fs.mkdirSync(folder, { recursive: true });
let count = fs.readdirSync(folder).filter(f => f.endsWith('.json')).length;

const text = (xml, tag) => {
  const m = xml.match(new RegExp('<(?:\\w+:)?' + tag + '(?:\\s[^>]*)?>([\\s\\S]*?)</(?:\\w+:)?' + tag + '>'));
  return m ? m[1] : null;
};
const all = (xml, tag) => {
  const out = [], re = new RegExp('<(?:\\w+:)?' + tag + '(?:\\s[^>]*)?>([\\s\\S]*?)</(?:\\w+:)?' + tag + '>', 'g');
  let m; while ((m = re.exec(xml))) out.push(m[1]);
  return out;
};
const unescape = s => (s || '').replace(/&lt;/g, '<').replace(/&gt;/g, '>').replace(/&quot;/g, '"').replace(/&apos;/g, "'").replace(/&#xD;/g, '\r').replace(/&#xA;/g, '\n').replace(/&amp;/g, '&');
const escape = s => String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;');

http.createServer((req, res) => {
  let body = '';
  req.on('data', c => body += c);
  req.on('end', () => {
    if (req.method !== 'POST' || req.url !== '/ecoSms' || !/smsSendRequest/.test(body)) {
      res.statusCode = 404; res.end('Not found'); return;
    }
    const request = text(body, 'smsSendRequest');
    const code = unescape(text(request, 'code'));
    const sms = unescape(text(request, 'sms'));
    const mobiles = all(request, 'mobile').map(unescape);
    const statuses = mobiles.map(mobile => {
      count++;
      fs.writeFileSync(path.join(folder, count + '.json'), JSON.stringify({ id: count, code: code, to: mobile, message: sms, at: new Date().toISOString() }, null, 2));
      console.log('SMS ' + count + ' to ' + mobile);
      return '<smsStatus><sms_id>' + count + '</sms_id><mobile>' + escape(mobile) + '</mobile><status><code>W0</code><message>accepted</message></status></smsStatus>';
    });
    res.setHeader('Content-Type', 'text/xml; charset=utf-8');
    res.end('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/"><soap:Body>' +
            '<smsSendResponse xmlns="urn:ecoSms">' + statuses.join('') + '</smsSendResponse></soap:Body></soap:Envelope>');
  });
}).listen(port, '127.0.0.1', () => console.log('listening on 127.0.0.1:' + port + '/ecoSms (EcoSMS stand-in), SMS in ' + folder));
