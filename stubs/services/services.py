# Stand-in, on 127.0.0.1, for the outside servers the code calls and that can't be had here:
# the S3 object API (path style, objects kept as files under DIR/s3/<bucket>/<key>), the bucket
# API (Awss3/Upload, Download, Copy, Delete) over the same files, the CEP service (cep.json beside
# this file), the WhatsApp message API, the push (FCM legacy) send API, the SMS gateway, Apple's
# verifyReceipt (every receipt expired unless a test has marked it paid) and the test routes that
# read back what was sent (/test/whatsapp, /test/push, /test/sms, /test/mail).
# Usage: python3 services.py --port 5099 --data DIR [--bucket bucket]
import argparse
import base64
import email
import email.policy
import email.utils
import hashlib
import json
import mimetypes
import os
import re
import shutil
import threading
import time
import uuid
from datetime import datetime, timedelta, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit
from xml.sax.saxutils import escape

args = None
cep_data = {}
apple_paid = {}  # receipt-data -> expires_date, filled only by POST /test/apple/paid
lock = threading.Lock()
RECORDED = ("whatsapp", "push", "sms")
APPLE_DATE = "%Y-%m-%d %H:%M:%S Etc/GMT"


def s3_path(bucket, key):
    root = os.path.realpath(os.path.join(args.data, "s3"))
    path = os.path.realpath(os.path.join(root, bucket, key))
    if not path.startswith(root + os.sep) or not bucket or not key:
        return None
    return path


def write_file(path, data):
    os.makedirs(os.path.dirname(path), exist_ok=True)
    tmp = path + "." + uuid.uuid4().hex + ".tmp"
    with open(tmp, "wb") as f:
        f.write(data)
    os.replace(tmp, path)


def etag_of(data):
    return '"' + hashlib.md5(data).hexdigest() + '"'


def decode_aws_chunked(raw):
    # <hex-size>[;chunk-signature=...]\r\n<data>\r\n ... 0[;...]\r\n[trailers]\r\n
    out = bytearray()
    pos = 0
    while True:
        eol = raw.index(b"\r\n", pos)
        size = int(raw[pos:eol].split(b";")[0], 16)
        pos = eol + 2
        if size == 0:
            return bytes(out)
        out += raw[pos:pos + size]
        pos += size + 2


def record(kind, entry, numbered=False):
    entry["time"] = datetime.now(timezone.utc).isoformat()
    with lock:
        if numbered:  # the message's own id, as a gateway answers it
            entry["id"] = len(read_recorded(kind)) + 1
        with open(os.path.join(args.data, kind + ".jsonl"), "a", encoding="utf-8") as f:
            f.write(json.dumps(entry, ensure_ascii=False) + "\n")
    return entry


def read_recorded(kind):
    path = os.path.join(args.data, kind + ".jsonl")
    if not os.path.exists(path):
        return []
    with open(path, encoding="utf-8") as f:
        return [json.loads(line) for line in f if line.strip()]


def read_mails():
    folder = os.path.join(args.data, "mail")
    mails = []
    for name in sorted(os.listdir(folder)) if os.path.isdir(folder) else []:
        if not name.endswith(".eml"):
            continue
        with open(os.path.join(folder, name), "rb") as f:
            raw = f.read()
        msg = email.message_from_bytes(raw, policy=email.policy.default)
        body = msg.get_body(("plain", "html"))
        mails.append({"file": name, "from": str(msg["From"] or ""), "to": str(msg["To"] or ""),
                      "subject": str(msg["Subject"] or ""), "text": body.get_content() if body else "",
                      "raw": raw.decode("utf-8", "replace")})
    return mails


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    # ---- plumbing

    def setup_request(self):
        url = urlsplit(self.path)
        self.route = url.path
        self.query = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}

    def read_body(self):
        if "chunked" in (self.headers.get("Transfer-Encoding") or "").lower():
            raw = bytearray()
            while True:
                size = int(self.rfile.readline().split(b";")[0], 16)
                if size == 0:
                    while self.rfile.readline() not in (b"\r\n", b"\n", b""):
                        pass
                    break
                raw += self.rfile.read(size)
                self.rfile.readline()
            raw = bytes(raw)
        else:
            raw = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        if "aws-chunked" in (self.headers.get("Content-Encoding") or "") or \
                (self.headers.get("x-amz-content-sha256") or "").startswith("STREAMING-"):
            raw = decode_aws_chunked(raw)
        return raw

    def body_fields(self, raw):
        if "application/x-www-form-urlencoded" in (self.headers.get("Content-Type") or ""):
            return {k: v[0] for k, v in parse_qs(raw.decode("utf-8")).items()}
        return json.loads(raw or b"{}")

    def send(self, code, body=b"", content_type=None, headers=None):
        self.send_response(code)
        if content_type:
            self.send_header("Content-Type", content_type)
        for k, v in (headers or {}).items():
            self.send_header(k, v)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(body)

    def send_json(self, obj, code=200):
        self.send(code, json.dumps(obj, ensure_ascii=False).encode("utf-8"), "application/json; charset=utf-8")

    def send_xml(self, code, xml):
        self.send(code, ('<?xml version="1.0" encoding="UTF-8"?>\n' + xml).encode("utf-8"), "application/xml")

    def s3_error(self, code, s3code, message, key=""):
        if self.command == "HEAD":
            return self.send(code)
        self.send_xml(code, "<Error><Code>%s</Code><Message>%s</Message><Key>%s</Key><RequestId>%s</RequestId></Error>"
                      % (s3code, message, escape(key), uuid.uuid4().hex))

    def s3_target(self):
        parts = self.route.lstrip("/").split("/", 1)
        bucket, key = unquote(parts[0]), unquote(parts[1]) if len(parts) > 1 else ""
        return bucket, key, s3_path(bucket, key)

    # ---- verbs

    def do_GET(self):
        self.setup_request()
        r = self.route
        if r.lower() == "/api/cep/getcep":
            return self.cep()
        if r.startswith("/test/"):
            kind = r[len("/test/"):].strip("/")
            if kind in RECORDED:
                return self.send_json(read_recorded(kind))
            if kind == "mail":
                return self.send_json(read_mails())
            return self.send_json({"error": "unknown kind"}, 404)
        return self.s3_get()

    do_HEAD = do_GET

    def do_PUT(self):
        self.setup_request()
        data = self.read_body()
        bucket, key, path = self.s3_target()
        if path is None:
            return self.s3_error(501, "NotImplemented", "Only object requests are served.", key)
        if "uploadId" in self.query:
            part = os.path.join(args.data, "s3-uploads", os.path.basename(self.query["uploadId"]), "%05d" % int(self.query["partNumber"]))
            if not os.path.isdir(os.path.dirname(part)):
                return self.s3_error(404, "NoSuchUpload", "The specified upload does not exist.", key)
            write_file(part, data)
            return self.send(200, headers={"ETag": etag_of(data)})
        source = self.headers.get("x-amz-copy-source")
        if source:
            sbucket, _, skey = unquote(source.split("?")[0]).lstrip("/").partition("/")
            spath = s3_path(sbucket, skey)
            if spath is None or not os.path.isfile(spath):
                return self.s3_error(404, "NoSuchKey", "The specified key does not exist.", skey)
            with open(spath, "rb") as f:
                data = f.read()
            write_file(path, data)
            return self.send_xml(200, "<CopyObjectResult><LastModified>%s</LastModified><ETag>%s</ETag></CopyObjectResult>"
                                 % (datetime.now(timezone.utc).strftime("%Y-%m-%dT%H:%M:%S.000Z"), etag_of(data).replace('"', "&quot;")))
        write_file(path, data)
        self.send(200, headers={"ETag": etag_of(data)})

    def do_DELETE(self):
        self.setup_request()
        self.read_body()
        r = self.route
        if r.startswith("/test/"):
            kind = r[len("/test/"):].strip("/")
            if kind in RECORDED:
                with lock:
                    open(os.path.join(args.data, kind + ".jsonl"), "w").close()
                return self.send(204)
            if kind == "mail":
                for name in os.listdir(os.path.join(args.data, "mail")):
                    if name.endswith(".eml"):
                        os.remove(os.path.join(args.data, "mail", name))
                return self.send(204)
            return self.send_json({"error": "unknown kind"}, 404)
        bucket, key, path = self.s3_target()
        if path is None:
            return self.s3_error(501, "NotImplemented", "Only object requests are served.", key)
        if "uploadId" in self.query:
            shutil.rmtree(os.path.join(args.data, "s3-uploads", os.path.basename(self.query["uploadId"])), ignore_errors=True)
        elif os.path.isfile(path):
            os.remove(path)
        self.send(204)

    def do_POST(self):
        self.setup_request()
        raw = self.read_body()
        r = self.route.lower()
        if r.startswith("/awss3/"):
            return self.bucket_api(r[len("/awss3/"):].strip("/"), json.loads(raw or b"{}"))
        if r.rstrip("/") == "/api/mensagem":
            record("whatsapp", {"body": self.body_fields(raw)})
            return self.send_json({"status": "ok"})
        if r == "/fcm/send":
            return self.fcm(raw)
        if r == "/sms/send":
            return self.send_json({"id": record("sms", {"body": self.body_fields(raw)}, True)["id"]})
        if r == "/verifyreceipt":
            return self.verify_receipt(json.loads(raw or b"{}"))
        if r == "/test/apple/paid":
            return self.mark_paid(json.loads(raw or b"{}"))
        if "uploads" in self.query or "uploadId" in self.query:
            return self.s3_multipart(raw)
        self.send_json({"error": "unknown route"}, 404)

    # ---- S3 object API

    def s3_get(self):
        bucket, key, path = self.s3_target()
        if path is None:
            return self.s3_error(501, "NotImplemented", "Only object requests are served.", key)
        if not os.path.isfile(path):
            return self.s3_error(404, "NoSuchKey", "The specified key does not exist.", key)
        with open(path, "rb") as f:
            data = f.read()
        headers = {"ETag": etag_of(data), "Last-Modified": email.utils.formatdate(os.path.getmtime(path), usegmt=True),
                   "Accept-Ranges": "bytes"}
        ranged = re.fullmatch(r"bytes=(\d+)-(\d*)", self.headers.get("Range") or "")
        if ranged and int(ranged[1]) < len(data):
            first, last = int(ranged[1]), min(int(ranged[2] or len(data) - 1), len(data) - 1)
            headers["Content-Range"] = "bytes %d-%d/%d" % (first, last, len(data))
            return self.send(206, data[first:last + 1], mimetypes.guess_type(key)[0] or "application/octet-stream", headers)
        self.send(200, data, mimetypes.guess_type(key)[0] or "application/octet-stream", headers)

    def s3_multipart(self, raw):
        bucket, key, path = self.s3_target()
        if path is None:
            return self.s3_error(501, "NotImplemented", "Only object requests are served.", key)
        if "uploads" in self.query:
            upload_id = uuid.uuid4().hex
            os.makedirs(os.path.join(args.data, "s3-uploads", upload_id))
            return self.send_xml(200, "<InitiateMultipartUploadResult><Bucket>%s</Bucket><Key>%s</Key><UploadId>%s</UploadId></InitiateMultipartUploadResult>"
                                 % (bucket, escape(key), upload_id))
        folder = os.path.join(args.data, "s3-uploads", os.path.basename(self.query["uploadId"]))
        if not os.path.isdir(folder):
            return self.s3_error(404, "NoSuchUpload", "The specified upload does not exist.", key)
        numbers = [int(n) for n in re.findall(rb"<PartNumber>\s*(\d+)\s*</PartNumber>", raw)]
        data, md5s = bytearray(), b""
        for n in numbers:
            with open(os.path.join(folder, "%05d" % n), "rb") as f:
                part = f.read()
            data += part
            md5s += hashlib.md5(part).digest()
        write_file(path, bytes(data))
        shutil.rmtree(folder, ignore_errors=True)
        etag = '"%s-%d"' % (hashlib.md5(md5s).hexdigest(), len(numbers))
        self.send_xml(200, "<CompleteMultipartUploadResult><Location>http://%s/%s/%s</Location><Bucket>%s</Bucket><Key>%s</Key><ETag>%s</ETag></CompleteMultipartUploadResult>"
                      % (self.headers.get("Host"), bucket, escape(key), bucket, escape(key), etag.replace('"', "&quot;")))

    # ---- bucket API (answers are S3Response: Status, Message, tamanho, tamanhoMinhatura, arquivo)

    def bucket_api(self, op, req):
        if op == "upload":
            path = s3_path(req.get("bucketName") or args.bucket, req.get("pathNuvem") or "")
            if path is None:
                return self.send_json({"Status": 400, "Message": "invalid path"})
            data = base64.b64decode(req.get("arquivo") or "")
            write_file(path, data)
            return self.send_json({"Status": 200, "Message": "", "tamanho": len(data)})
        if op == "download":
            path = s3_path(req.get("bucketName") or args.bucket, req.get("pathNuvem") or "")
            if path is None or not os.path.isfile(path):
                return self.send_json({"Status": 404, "Message": "The specified key does not exist."})
            with open(path, "rb") as f:
                data = f.read()
            return self.send_json({"Status": 200, "Message": "", "tamanho": len(data), "arquivo": base64.b64encode(data).decode()})
        if op == "copy":
            source = s3_path(req.get("bucketOrigem") or args.bucket, req.get("caminhoOrigem") or "")
            target = s3_path(req.get("bucketDestino") or args.bucket, req.get("caminhoDestino") or "")
            if source is None or target is None or not os.path.isfile(source):
                return self.send_json({"Status": 404, "Message": "The specified key does not exist."}, 404)
            with open(source, "rb") as f:
                write_file(target, f.read())
            return self.send_json({"Status": 200, "Message": ""})
        if op == "delete":
            path = s3_path(req.get("bucketName") or args.bucket, req.get("pathNuvem") or "")
            if path is not None and os.path.isfile(path):
                os.remove(path)
            return self.send_json({"Status": 200, "Message": ""})
        self.send_json({"Status": 404, "Message": "unknown operation"}, 404)

    # ---- CEP service (the reply binds to DraleRio.MyModels.Cep; Resultado 0 = not found)

    def cep(self):
        digits = "".join(c for c in self.query.get("cep", "") if c.isdigit())
        entry = cep_data.get(digits)
        if entry is None:
            return self.send_json({"Resultado": 0, "Num_cep": 0}, 404)
        self.send_json(dict(entry, Resultado=1, Num_cep=int(digits)))

    # ---- push (FCM legacy HTTP send)

    def fcm(self, raw):
        auth = self.headers.get("Authorization") or ""
        if not auth.startswith("key="):
            return self.send(401, b"<HTML><HEAD><TITLE>Unauthorized</TITLE></HEAD></HTML>", "text/html")
        body = json.loads(raw or b"{}")
        record("push", {"authorization": auth, "body": body})
        targets = body.get("registration_ids") or [body.get("to")]
        self.send_json({"multicast_id": int(time.time() * 1000), "success": len(targets), "failure": 0, "canonical_ids": 0,
                        "results": [{"message_id": "0:%d%%%s" % (time.time_ns(), uuid.uuid4().hex[:16])} for _ in targets]})

    # ---- Apple verifyReceipt

    def verify_receipt(self, req):
        receipt = req.get("receipt-data")
        if not receipt:
            return self.send_json({"status": 21002})
        with lock:
            expires = apple_paid.get(receipt)
        if expires is None:
            expires = (datetime.now(timezone.utc) - timedelta(days=1)).strftime(APPLE_DATE)
        ms = int(datetime.strptime(expires, APPLE_DATE).replace(tzinfo=timezone.utc).timestamp() * 1000)
        self.send_json({"status": 0, "environment": "Production", "receipt": {},
                        "latest_receipt_info": [{"expires_date": expires, "expires_date_ms": str(ms)}],
                        "latest_receipt": receipt, "pending_renewal_info": []})

    def mark_paid(self, req):
        try:
            datetime.strptime(req.get("expires_date") or "", APPLE_DATE)
        except ValueError:
            return self.send_json({"error": "expires_date must be yyyy-MM-dd HH:mm:ss Etc/GMT"}, 400)
        if not req.get("receipt-data"):
            return self.send_json({"error": "receipt-data missing"}, 400)
        with lock:
            apple_paid[req["receipt-data"]] = req["expires_date"]
        self.send_json({"status": "ok"})


def main():
    global args, cep_data
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=5099)
    parser.add_argument("--data", required=True)
    parser.add_argument("--bucket", default="bucket")
    args = parser.parse_args()
    os.makedirs(os.path.join(args.data, "s3"), exist_ok=True)
    os.makedirs(os.path.join(args.data, "mail"), exist_ok=True)
    with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "cep.json"), encoding="utf-8") as f:
        cep_data = json.load(f)
    ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
