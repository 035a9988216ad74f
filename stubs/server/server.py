#!/usr/bin/env python3
"""Stand-in for the web server that commands the terminals (the heartbeat server TC polls).

It knows one terminal (its MAC and password, given at start) and speaks the heartbeat protocol of
Nova.DrataVik.MarsSite.HeartBeaterRequestParser / HeartBeaterResponseParser over HTTPS on
127.0.0.1, with the certificate for `localhost` that make_cert.sh makes. Each POST to a path
ending in /heartbeat.php is answered with a <HeartBeatResponse>: the SysErrorCode name (OK,
TerminateNotExist, PasswordError, XmlTextIllegal), the server time (UTC) and, when OK, the
commands found as *.xml files (<Command> elements) in the queue folder, each handed out once and
then deleted. Every heartbeat is recorded, with its demands, replies and the commands sent back,
in the record file (<Record><Beat ...><HeartBeat/><Sent/></Beat>...</Record>).

    python3 stubs/server/server.py --mac 00-11-22-33-44-55 --password 123456 --port 8443
"""
import argparse
import datetime
import os
import ssl
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, HTTPServer


def utc_now():
    return datetime.datetime.now(datetime.timezone.utc).strftime('%Y-%m-%dT%H:%M:%SZ')


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        if not self.path.endswith('/heartbeat.php'):
            self.send_error(404)
            return
        body = self.rfile.read(int(self.headers.get('Content-Length', 0))).decode('utf-8', 'replace')
        args = self.server.args
        sent = ET.Element('Sent')
        try:
            beat = ET.fromstring(body)
        except ET.ParseError:
            beat = ET.Element('Raw')
            beat.text = body
            code = 'XmlTextIllegal'
        else:
            if beat.tag != 'HeartBeat':
                code = 'XmlTextIllegal'
            elif (beat.findtext('Mac') or '').lower() != args.mac.lower():
                code = 'TerminateNotExist'
            elif beat.findtext('Password') != args.password:
                code = 'PasswordError'
            else:
                code = 'OK'
                sent.extend(take_queue(args.queue))

        record = self.server.record
        entry = ET.SubElement(record, 'Beat', time=utc_now(), path=self.path, errorCode=code)
        entry.extend([beat, sent])
        ET.ElementTree(record).write(args.record, encoding='utf-8', xml_declaration=True)

        response = ET.Element('HeartBeatResponse')
        ET.SubElement(response, 'ErrorCode').text = code
        ET.SubElement(response, 'Commands').extend(list(sent))
        data = ET.tostring(response, encoding='utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def take_queue(queue):
    """The <Command> elements of the queue's *.xml files, in name order; each file is deleted.
    A file that does not parse yet (still being written) stays for the next heartbeat."""
    commands = []
    for name in sorted(os.listdir(queue)):
        path = os.path.join(queue, name)
        if not name.endswith('.xml'):
            continue
        try:
            commands.append(ET.parse(path).getroot())
        except ET.ParseError:
            continue
        os.remove(path)
    return commands


def main():
    p = argparse.ArgumentParser(description='Stand-in for the server that commands the terminals.')
    p.add_argument('--mac', required=True, help="the terminal's MAC address, e.g. 00-11-22-33-44-55")
    p.add_argument('--password', required=True, help="the terminal's password")
    p.add_argument('--port', type=int, default=8443, help='0 takes any free port')
    p.add_argument('--queue', default='queue', help='folder of command files to hand out')
    p.add_argument('--record', default='record.xml', help='file recording every heartbeat')
    p.add_argument('--cert', default='/usr/local/share/ca-certificates/tc-command-server-localhost.crt')
    p.add_argument('--key', default='/usr/local/etc/tc-command-server/localhost.key')
    args = p.parse_args()

    os.makedirs(args.queue, exist_ok=True)
    server = HTTPServer(('127.0.0.1', args.port), Handler)
    server.args = args
    server.record = ET.parse(args.record).getroot() if os.path.exists(args.record) else ET.Element('Record')
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(args.cert, args.key)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    print('Serving on https://localhost:%d' % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
