-- 黄页审核的表结构与示例数据：sqlite3 src/App_Data/site.db < data.sql
create table ZL_Admin(AdminName text primary key, AdminPassword text, Permissions text);
-- 密码的MD5：admin888、editor888
insert into ZL_Admin values('admin','7fef6171469e80d32c0559f88b377245','PageManage,PageAudit'),('editor','78cfed6499786f46be5d29a87740f5d1','ContentManage');
create table ZL_Model(ModelID integer primary key, ModelName text, TableName text);
insert into ZL_Model values(1,'企业黄页','ZL_Reg_Company'),(2,'商铺黄页','ZL_Reg_Shop');
create table ZL_ModelField(ModelID int, FieldName text, FieldAlias text);
insert into ZL_ModelField values(1,'Contact','联系人'),(1,'Address','地址'),(2,'Contact','联系人'),(2,'Phone','电话');
create table ZL_Reg_Company(ID integer primary key, Contact text, Address text);
insert into ZL_Reg_Company values(1,'张伟','北京市朝阳区'),(2,'李娜','上海市浦东新区'),(3,'刘洋','广州市天河区'),(4,'杨明','深圳市南山区'),(5,'黄敏','杭州市西湖区'),(6,'周强','成都市武侯区'),
(7,'徐杰','南京市鼓楼区'),(8,'吴霞','武汉市江汉区'),(9,'孙丽','西安市雁塔区'),(10,'马军','重庆市渝中区'),(11,'郭华','天津市河西区'),(12,'李强','浙江省安吉县'),(13,'赵云','河北省正定县');
create table ZL_Reg_Shop(ID integer primary key, Contact text, Phone text);
insert into ZL_Reg_Shop values(1,'王芳','13800000001'),(2,'陈静','13800000002'),(3,'赵磊','13800000003');
-- Status：99已审核，0未审核；ID即内容的GeneralID，InfoID为模型表中的ID
create table ZL_Pagereg(ID integer primary key, UserName text, ModelID int, TableName text, InfoID int, Status int, CreationTime text, CompanyName text);
insert into ZL_Pagereg values(1,'zhangwei',1,'ZL_Reg_Company',1,99,'2026-11-01 09:00','北京宏达科技有限公司'),
(2,'lina',1,'ZL_Reg_Company',2,0,'2026-11-02 09:00','上海东方贸易有限公司'),
(3,'wangfang',2,'ZL_Reg_Shop',1,99,'2026-11-03 09:00','芳芳鲜花店'),
(4,'liuyang',1,'ZL_Reg_Company',3,0,'2026-11-04 09:00','广州南粤物流有限公司'),
(5,'yangming',1,'ZL_Reg_Company',4,99,'2026-11-05 09:00','深圳明远电子有限公司'),
(6,'chenjing',2,'ZL_Reg_Shop',2,0,'2026-11-06 09:00','静心茶社'),
(7,'huangmin',1,'ZL_Reg_Company',5,0,'2026-11-07 09:00','杭州西湖丝绸有限公司'),
(8,'zhouqiang',1,'ZL_Reg_Company',6,99,'2026-11-08 09:00','成都天府食品有限公司'),
(9,'xujie',1,'ZL_Reg_Company',7,0,'2026-11-09 09:00','南京金陵建材有限公司'),
(10,'zhaolei',2,'ZL_Reg_Shop',3,99,'2026-11-10 09:00','雷记面馆'),
(11,'wuxia',1,'ZL_Reg_Company',8,0,'2026-11-11 09:00','武汉霞光服装有限公司'),
(12,'sunli',1,'ZL_Reg_Company',9,99,'2026-11-12 09:00','西安丽人美容有限公司'),
(13,'majun',1,'ZL_Reg_Company',10,0,'2026-11-13 09:00','重庆马氏火锅有限公司'),
(14,'guohua',1,'ZL_Reg_Company',11,99,'2026-11-14 09:00','天津华兴机械有限公司'),
(15,'liqiang',1,'ZL_Reg_Company',12,0,'2026-11-15 09:00','安吉竹木制品有限公司'),
(16,'zhaoyun',1,'ZL_Reg_Company',13,99,'2026-11-16 09:00','正定古城文化传播有限公司');
create table ZL_CommonModel(GeneralID integer primary key, TableName text, ItemID int);
insert into ZL_CommonModel select ID, TableName, InfoID from ZL_Pagereg;
