-- Company database: just the columns that the views and DTOs read.
CREATE TABLE empresa (id int PRIMARY KEY, emp_ruc varchar(11), emp_razonsocial text, emp_direccion text, emp_website text);
CREATE TABLE config_ventas (id_empresa int, config_pie_1 text, config_pie_2 text, config_printduplicate smallint);
CREATE TABLE config_almacen (id_empresa int, config_dec_precio int);
CREATE TABLE sede (id int PRIMARY KEY, sed_descripcion text, sed_direccion text);
CREATE TABLE terminal (id int PRIMARY KEY, id_sede int, id_almacen int, id_moneda int, id_tipoimpresora int);
CREATE TABLE documento (id int PRIMARY KEY, doc_nombre text);
CREATE TABLE serie_documentos (id int PRIMARY KEY, id_terminal int, id_documento int, ser_serie text, ser_rutaimpresora text);
CREATE TABLE empleado (id int PRIMARY KEY, id_empresa int, apellidosnombres text);
CREATE TABLE impresora (id int PRIMARY KEY, imp_ruta text, imp_isandroid int, id_tipoimpresora int);
CREATE TABLE producto (id int PRIMARY KEY, pro_descripcion text, id_impresora int);
CREATE TABLE stock (id_producto int, id_almacen int, stock numeric(12,2));
CREATE TABLE orden_pedido (id int PRIMARY KEY, orpe_nrocorrelativo text, id_empleado int, ane_nrodocumento text, nropiso text, nromesas text);
CREATE TABLE comanda (id int PRIMARY KEY, id_ordenpedido int, com_fecha date, com_hora text, com_correlativo text);
-- Order lines; a line sent to the kitchen names its comanda.
CREATE TABLE detalle_ordenpedido (id int PRIMARY KEY, id_ordenpedido int, id_comanda int, id_producto int, cantidad numeric(12,2), precio numeric(12,2), observacion text);
-- vent_formapago: 1 cash, 2 card. vent_tipodoc: the client's document type (1 DNI, 6 RUC).
CREATE TABLE venta (id int PRIMARY KEY, id_terminal int, id_sede int, id_tipodocumento int, id_empleado int, id_vendedor int, id_turno int,
    vent_serie text, vent_correlativo text, vent_fecha date, vent_hora text, vent_tipodoc text, vent_ruccliente text, vent_descripcion text,
    vent_direccion text, vent_resumenfirma text, vent_igv numeric(12,2), vent_total numeric(12,2), vent_formapago smallint, vent_anulado boolean);
CREATE TABLE detalle_venta (id int PRIMARY KEY, id_venta int, id_producto int, cantidad numeric(12,2), precio numeric(12,2));
-- tipo: 1 opening, 2 income, 3 expense.
CREATE TABLE movimiento_caja (id int PRIMARY KEY, id_terminal int, id_sede int, id_moneda int, id_turno int, tipo int, fecha date, descripcion text, monto numeric(12,2));
CREATE TABLE arqueo_caja (id int PRIMARY KEY, id_terminal int, id_turno int, fecha date, denominacion numeric(12,2), cantidad int);
-- tipo: 1 deleted order item, 2 price change.
CREATE TABLE articulo_log (id int PRIMARY KEY, id_terminal int, id_turno int, fecha date, tipo int, id_producto int, cantidad numeric(12,2),
    precio_anterior numeric(12,2), precio numeric(12,2), usuario text);
