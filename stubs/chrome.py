#!/usr/bin/env python3
# Stand-in for Chrome's side of native messaging (Chrome and the extension are not part of the
# project). Starts the built host, sends each JSON request given on the command line with its
# 4-byte little-endian length, then {"command":"close"}, and prints each reply the host sends.
# Build first (dotnet build); PCSC_READERS passes on to the host.
import os, struct, subprocess, sys

root = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
host = os.path.join(root, "org.torterio.iam.plugin.chrome", "bin", "Debug", "net10.0",
                    "org.torterio.iam.plugin.chrome.dll")
requests = sys.argv[1:] + ['{"command":"close"}']
framed = b"".join(struct.pack("<I", len(r.encode())) + r.encode() for r in requests)
replies = subprocess.run(["dotnet", host], input=framed, stdout=subprocess.PIPE).stdout
while len(replies) >= 4:
    length = struct.unpack("<I", replies[:4])[0]
    print(replies[4:4 + length].decode())
    replies = replies[4 + length:]
