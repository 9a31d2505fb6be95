#!/usr/bin/env bash
# 黄页审核页的测试：在临时目录用 start.sh 启动站点（新建数据库），经 HTTP 操作 PageAudit.aspx，用 sqlite3 核对数据
cd "$(dirname "$0")"
T=$(mktemp -d)
cp -r start.sh data.sql src "$T" && rm -rf "$T/src/App_Data"
PORT=18080 "$T/start.sh" > "$T/log" 2>&1 &
trap 'kill $!; wait; rm -rf "$T"' EXIT
URL=http://127.0.0.1:18080/PageAudit.aspx
CK='AdminName=admin; AdminPwd=7fef6171469e80d32c0559f88b377245'
for i in $(seq 180); do curl -sf -o /dev/null "$URL" && break; sleep 1; done
P=0 F=0
# get QUERY：请求页面（QUERY已编码，如页面上的分页链接）
get() { R=$(curl -s -b "$CK" "$URL$1"); }
# post QUERY NAME=VALUE...：带上当前页面的隐藏字段，回发到 QUERY
post() {
    local q=$1 a=() f
    shift
    for f in $(grep -o 'id="__[A-Z]*" value="[^"]*"' <<<"$R" | sed 's/id="\(.*\)" value="\(.*\)"/\1=\2/') "$@"; do a+=(--data-urlencode "$f"); done
    R=$(curl -s -b "$CK" "${a[@]}" "$URL$q")
}
ok() { if eval "$2"; then P=$((P + 1)); else F=$((F + 1)); echo "FAIL: $1"; fi; }
has() { grep -q -- "$1" <<<"$R"; }
rows() { [ "$(grep -c 'name="Item"' <<<"$R")" = "$1" ]; }
total() { has "Allnum\">$1<"; }
db() { sqlite3 "$T/src/App_Data/site.db" "$1"; }

CK= get; A=$R; CK='AdminName=editor; AdminPwd=78cfed6499786f46be5d29a87740f5d1' get
ok '没有Cookie或没有PageAudit权限时拒绝' '[ "$A" = 没有权限进行此项操作 ] && [ "$R" = 没有权限进行此项操作 ]'

get; ok '列表第一页' 'rows 10 && total 16 && has "<td>16</td>"'
get "$(grep -o 'href=[^>]*>下一页' <<<"$R" | sed 's/href=\(.*\)>.*/\1/')"
ok '下一页链接' 'rows 6 && has "<td>1</td>"'
get; post '' 'ctl00$Content$DropDownList1=2'; ok '跳页回发' 'rows 6 && has "Nowpage\">2<"'

get; post '' 'ctl00$Content$quicksouch=2'; ok '快速查找：未审核' 'total 8 && ! has 已审核\</td'
get; post '' 'ctl00$Content$quicksouch=3'; ok '快速查找：已审核' 'total 8 && ! has 未审核\</td'

get '?ModelID=2'; ok '按模型浏览' 'has "当前所浏览：\[商铺黄页\]" && total 3 && has "value=\"Phone\">电话"'

get '?ModelID=1'; post '?ModelID=1' 'ctl00$Content$modefileds=UserName' keyword=zhang; ok '按用户名搜索' 'total 1 && has zhangwei'
get '?ModelID=1'; post '?ModelID=1' 'ctl00$Content$modefileds=Address' keyword=市
ok '按模型字段搜索' 'total 11 && rows 10'
get "$(grep -o 'href=[^>]*>尾页' <<<"$R" | sed 's/href=\(.*\)>.*/\1/')"; ok '搜索结果第二页' 'total 11 && rows 1'
get; post '' 'ctl00$Content$modefileds=UserName' keyword=; ok '空关键词列出全部' 'total 16'
get '?ModelID=1'; post '?ModelID=1&formodefileds=Address%20or%201' 'ctl00$Content$modefileds=' keyword=市; ok '字段名不合规则时不搜索' 'total 13'

get '?menu=Audit&id=2'; ok '审核' '[ "$(db "select Status from ZL_Pagereg where ID=2")" = 99 ]'
get '?menu=cancel&id=1'; ok '取消审核' '[ "$(db "select Status from ZL_Pagereg where ID=1")" = 0 ]'
get '?menu=del&id=3'; ok '删除' 'has 操作成功 && [ "$(db "select count(*) from ZL_Pagereg where ID=3")$(db "select count(*) from ZL_CommonModel where GeneralID=3")$(db "select count(*) from ZL_Reg_Shop where ID=1")" = 000 ]'

get; post '' act=1 Item=4 Item=6 ctl00\$Content\$Button2=执行; ok '批量审核' 'has 操作成功 && [ "$(db "select group_concat(Status) from ZL_Pagereg where ID in (4,6)")" = 99,99 ]'
get; post '' act=1 Item=4 ctl00\$Content\$Button2=执行; ok '再审核已审核的黄页' 'has 操作成功'
get; post '' act=2 Item=5 Item=8 ctl00\$Content\$Button2=执行; ok '批量取消审核' 'has 操作成功 && [ "$(db "select group_concat(Status) from ZL_Pagereg where ID in (5,8)")" = 0,0 ]'
get; post '' act=3 Item=9 Item=10 ctl00\$Content\$Button2=执行; ok '批量删除' 'has 操作成功 && [ "$(db "select count(*) from ZL_Pagereg where ID in (9,10)")" = 0 ]'
B=$(db "select group_concat(ID||Status) from ZL_Pagereg")
get; post '' act=1 ctl00\$Content\$Button2=执行; A=$R; get; post '' act=0 Item=7 ctl00\$Content\$Button2=执行
ok '未勾选或未选操作时不改动' '! has alert && [[ $A != *alert* ]] && [ "$(db "select group_concat(ID||Status) from ZL_Pagereg")" = "$B" ]'

echo "$P passed, $F failed"
[ "$F" = 0 ]
